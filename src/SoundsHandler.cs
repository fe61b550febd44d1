/*
 * Plays music and sound effects through two AudioSources and stays loaded across scenes. Awake
 * stores the instance, keeps the object alive and applies the saved sound status. OnChangeBGSound
 * switches the music clip by enum index and fades it up from 0 over 3 s, with iTween driving
 * updateVolumeItween. ChangeSoundState flips the saved status, stops any fade and sets the volumes
 * directly. Effects go through OnPlayEffect, which resets the effect volume before a few clips
 * lower it.
 */
using UnityEngine;


public class SoundsHandler : MonoBehaviour {

    public static SoundsHandler Instance;

    [SerializeField] AudioSource _BGSoundsource, _EffectsSoundssource;

    public AudioClip[] _BGSounds;
    public AudioClip _ButtonSound, _LCSound, _Dot, _Reset, _Hint, _ExtraHint;

    eBGSoundSource mState = eBGSoundSource.NOSound;//Default value as NO Sound


    void Awake()
    {
        Instance = this;
        // Passing the component keeps its whole GameObject alive through scene loads.
        DontDestroyOnLoad(this);

        SetSoundOnAwake();

        LevelData1.getInstance();
    }

    //To Play or Stop sound (called by External Buttons (the 'Sound' Buttons in the Menu Scene) )
    public void ChangeSoundState()
    {
        // Flips 1 to 0; any other stored value becomes 1.
        if (StaticVariables.iSoundStatus == 1)
            StaticVariables.iSoundStatus = 0;
        else
            StaticVariables.iSoundStatus = 1;

        // A fade still running would write over the new volume until it ends.
        iTween.Stop(gameObject);
        // The music volume jumps straight to 0 or 1, and the listener volume mutes or unmutes all
        // audio.
        updateVolumeItween(StaticVariables.iSoundStatus);
        AudioListener.volume = StaticVariables.iSoundStatus;
    }

    /// <summary>
    /// Target volume for the music fade-in, always 0 or 1 because the status is clamped to at most
    /// 1.
    /// </summary>
    float BGVolume = 0.5f;
    #region Background Sounds
    /*
     * BackGround Sound Player Code
     * Will be playing the Sounds from eBGSoundSource(SExternalEventHandler.cs) Enum
     */
    void  SetSoundOnAwake()
    {
        // The effect volume set here holds only until the next OnPlayEffect call resets it to 1;
        // muting effects depends on AudioListener.volume.
        _EffectsSoundssource.volume=StaticVariables.iSoundStatus;
        BGVolume = Mathf.Min(StaticVariables.iSoundStatus, 1);
        updateVolumeItween(BGVolume);
    }

    
    public void OnChangeBGSound(eBGSoundSource mSource)
    {
        // Asking for the source already playing does nothing, so reloading a scene with the same
        // music does not restart the track.
        if (mState == mSource)
            return;
        
        mState = mSource;
        if (mSource == eBGSoundSource.NOSound)
            _BGSoundsource.Stop();
        else
        {
            // The enum value is the array index, so _BGSounds needs a clip at every index a caller
            // may pass.
            _BGSoundsource.clip = _BGSounds[(int)mSource];
            _BGSoundsource.Play();
            // Playback starts silent, then the fade raises it. With sound on, it goes from 0 to 1
            // over 3 s.
            _BGSoundsource.volume = 0;
            BGVolume = Mathf.Min(StaticVariables.iSoundStatus, 1);
            if (mSource == eBGSoundSource.GamePlay)
                BGVolume = Mathf.Min(StaticVariables.iSoundStatus, 1);

            FadeVolumeOfBG(false);
        }
    }

    public void FadeVolumeOfBG(bool FadeOut)
    {
        float _val = 0;
        if (FadeOut)
            _val = 0;
        else
            _val = BGVolume;

        // The fade starts from the current volume, so a fade-out called mid-fade continues from
        // where the volume is.
        iTween.ValueTo(gameObject, iTween.Hash("from", _BGSoundsource.volume, "to", _val, "time", 3f, "easetype", iTween.EaseType.linear,
               "onupdate", "updateVolumeItween", "onupdatetarget", gameObject));
    }

    public void updateVolumeItween(float vl)
    {
        _BGSoundsource.volume = vl;
    }

    #endregion

    #region SOUND EFFECTS
    /*
    * Effects Player Code
    * Will be playing the Effects from eEffectSoundSource(SExternalEventHandler.cs) Enum
    */

    public void OnPlayEffect(eEffectSoundSource mEffects)
    {
        // Resetting to 1 first stops the lower dot and extra-hint volumes from carrying over to
        // the next effect.
        _EffectsSoundssource.volume = 1;
        switch (mEffects)
        {
            case eEffectSoundSource.Button:
                        PlayButtonSound();
                        break;
            case eEffectSoundSource.LevelComplete:
                        PlayLevelComplete();
                        break;
            case eEffectSoundSource.Dot:
                        PlayDotTouched();
                        break;
            case eEffectSoundSource.Reset:
                        PlayReset();
                        break;
            case eEffectSoundSource.Hint:
                        PlayHint();
                        break;
            case eEffectSoundSource.ExtraHint:
                        PlayExtraHint();
                        break;
        }
    }
    
    void PlayButtonSound()
    {
        _EffectsSoundssource.PlayOneShot(_ButtonSound);
    }

    void PlayLevelComplete()
    {
        _EffectsSoundssource.PlayOneShot(_LCSound);
    }
    void PlayDotTouched()
    {
        // PlayOneShot uses the source volume, so the dot plays at 0.75 and the extra hint at 0.5.
        _EffectsSoundssource.volume = 0.75f;
        _EffectsSoundssource.PlayOneShot(_Dot);
    }
    void PlayHint()
    {
        _EffectsSoundssource.PlayOneShot(_Hint);
    }
    void PlayReset()
    {
        _EffectsSoundssource.PlayOneShot(_Reset);
    }
    void PlayExtraHint()
    {
        _EffectsSoundssource.volume = 0.5f;
        _EffectsSoundssource.PlayOneShot(_ExtraHint);
    }

    #endregion
    
}
