/*
 * Plays the opening and closing animation of a page. The entry animation zeroes the scale of every
 * ScaleObjs entry and waits the given delay. If a center CanvasGroup is set, it fades that in over
 * 0.5 s and waits 0.4 s. It then springs the objects to full scale 0.15 s apart. Only after that
 * does it set the passed state. With a 0.25 s delay, a center fade and three objects, the state
 * changes after 0.25 + 0.4 + 0.45 = 1.1 s.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PopUpAnimationHandler : MonoBehaviour {

    public CanvasGroup obj_CenterFade;
    public GameObject[] ScaleObjs;

    public IEnumerator EntryAnimation(eGameState mState, float delay = 0)
    {
        for (int i = 0; i < ScaleObjs.Length; i++)
            ScaleObjs[i].transform.localScale = Vector3.zero;

        yield return new WaitForSeconds(delay);

        if (obj_CenterFade)
        {
            iTween.ValueTo(obj_CenterFade.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear,
                "onupdate", "FadeCenterObject", "onupdatetarget", gameObject));
            yield return new WaitForSeconds(0.40f);
        }

        for (int i = 0; i < ScaleObjs.Length; i++)
        {
            iTween.ScaleTo(ScaleObjs[i], iTween.Hash("scale", Vector3.one, "time", 0.25f, "easetype", iTween.EaseType.spring));
            yield return new WaitForSeconds(0.15f);
        }

        // Passing None leaves the current state untouched.
        if (mState != eGameState.None)
            StaticVariables.mGameState = mState;
    }

    public void FadeCenterObject(float Val)
    {
        obj_CenterFade.alpha = Val;
    }

    public IEnumerator ExitAnimation()
    {
        if (obj_CenterFade)
        {
            iTween.ValueTo(obj_CenterFade.gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear,
                "onupdate", "FadeCenterObject", "onupdatetarget", gameObject));
        }
        // Waiting zero seconds defers the deactivation to the next frame, after the fade tween has
        // been started.
        yield return new WaitForSeconds(0);
        gameObject.SetActive(false);
    }
}
