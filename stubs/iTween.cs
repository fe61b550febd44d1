// Stand-in for the iTween tweening script: Hash, ValueTo, ScaleTo, Stop and the linear and spring
// eases, written from the game's calls. Each tween is a component on its target object and advances
// with the frames while that object is active, then removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, spring }

    Hashtable args;
    Vector3 startScale;
    float elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>
    /// Sends the eased value from "from" to "to" each frame, and "to" at the end, to the method
    /// "onupdate" of "onupdatetarget".
    /// </summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        target.AddComponent<iTween>().args = args;
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.startScale = target.transform.localScale;
    }

    /// <summary>
    /// Ends every tween running on the target where it stands.
    /// </summary>
    public static void Stop(GameObject target)
    {
        while (target.GetComponent<iTween>() != null)
            Destroy(target.GetComponent<iTween>());
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = Math.Min(elapsed / Convert.ToSingle(args["time"]), 1f);
        float eased = Ease((EaseType)args["easetype"], t);

        if (args.ContainsKey("scale"))
            transform.localScale = startScale * (1 - eased) + (Vector3)args["scale"] * eased;
        else
        {
            float from = Convert.ToSingle(args["from"]);
            GameObject target = (GameObject)(args["onupdatetarget"] ?? gameObject);
            target.SendMessage((string)args["onupdate"], from + (Convert.ToSingle(args["to"]) - from) * eased);
        }

        if (t >= 1)
            Destroy(this);
    }

    static float Ease(EaseType easeType, float t)
    {
        if (easeType == EaseType.linear || t >= 1)
            return t;
        // Spring: a damped swing that overshoots the end value and settles on it.
        return 1 - (float)(Math.Cos(t * Math.PI * 2.5) * Math.Exp(-6 * t));
    }
}
