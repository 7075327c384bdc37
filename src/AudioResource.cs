/*
 * Wraps one AudioSource on audioGameObject for a single Sounds value. InitAudioResource looks up
 * the clip path, adds the source and loads the clip. PlaySound later runs CheckLoadAndPlay, which
 * plays a loaded clip at once or reloads it and lets LoadSound start playback. Non-looping
 * playback is watched by MonitorPlayBack, which raises the lead-time and completion events. FadeIn
 * and FadeOut step volume by 0.025 per fadeSliceTime, and each ends early once the other starts.
 * The fade, monitor and reload coroutines run on SoundEngine.Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public delegate void FadeInComplete(Sounds value);
public delegate void FadeOutComplete(Sounds value);

public delegate void PlaybackComplete(Sounds value);

public delegate void PitchShiftAllSounds( float amt );

public delegate void FadeInStarted( Sounds value );
public delegate void FadeOutStarted( Sounds value );

public delegate void LeadTimeToFadeOutReached( Sounds value );

public class AudioResource: MonoBehaviour
{
    public event FadeInComplete FadeInEvent;
    public event FadeOutComplete FadeOutEvent;
    public event PlaybackComplete PlaybackCompleteEvent;
    public event FadeInStarted FadeInStartedEvent;
    public event FadeOutStarted FadeOutStartedEvent;
    public event LeadTimeToFadeOutReached LeadTimeToFadeOutReachedEvent;

    /// <summary>
    /// Seconds between fade steps; at 0.025 volume per step a full fade from 0 to 1 takes 40 steps,
    /// about 1 second at this default.
    /// </summary>
    public float fadeSliceTime = 0.025f;

    public string path = string.Empty;
    public Sounds soundID;
    public SoundTypes soundType;

    public GameObject audioGameObject;
    public bool loop = false;
    public bool isAmbient = false;

    public bool doFade = false;
    public bool ignoreAlreadyPlaying = false;

    private bool isFadingIn = false;
    private bool isFadingOut = false;
    /// <summary>
    /// True from InitAudioResource until its first LoadSound ends, so that first load stores the
    /// clip without playing it; loads started later find it false and start playback.
    /// </summary>
    private bool isLoading = false;

    public float leadTimeBeforeFadeOut = 0; //start fading once clip length is this
    private bool leadTimeReached = false; //to help make sure we only check lead time once

    private float _volume = 1;


    public float volume
    {
        get
        {
            return _volume;
        }
        // Setting pushes the value to the AudioSource at once, so the source must exist already;
        // FadeIn later uses _volume as its target.
        set
        {
            _volume = value;
            audioGameObject.audio.volume = value;
        }
    }

    //init what type of sound clip this is
    public void InitAudioResource( Sounds value, SoundTypes valueType )
    {
        soundID = value;
        soundType = valueType;

        path = AudioLibrary.GetAudioPath( value );

        // With no path, no AudioSource is added, no load starts and no pitch subscription is made.
        if( path == null )
        {
            Debug.LogError("AudioLibrary ERROR:  No path for " + value + " is defined in the AudioLibrary.  Please add definition" );
            return;
        }

        audioGameObject.AddComponent<AudioSource>();
        audioGameObject.name = "AudioResource: " + path;
        audioGameObject.audio.playOnAwake = false;

        isLoading = true;

        StartCoroutine( LoadSound() );

        // The handler sets this source's pitch directly, so an engine-wide shift reaches every
        // subscribed resource.
        SoundEngine.Instance.PitchShiftAllSoundsEvent += HandleSoundEngineinstancePitchShiftAllSoundsEvent;
    }

    private void HandleSoundEngineinstancePitchShiftAllSoundsEvent (float amt)
    {
        // Guards against the GameObject being destroyed or the AudioSource never having been
        // added.
        if( audioGameObject && audioGameObject.audio )
        {
            audioGameObject.audio.pitch = amt;
        }
    }



    public void Set3DParent( Transform transformParent )
    {
        audioGameObject.transform.parent = transformParent;
        // Zeroing the local position puts the sound exactly at the new parent's origin.
        audioGameObject.transform.localPosition = Vector3.zero;
    }


    /// <summary>
    /// The coroutine runs on this component, so it stops if this object is disabled or destroyed.
    /// </summary>
    public void PlaySound( bool fadeIn, float? volumeValue, bool markAsLoop, bool markAsAmbient, float delay, bool ignoreIfPlaying )
    {
        StartCoroutine( CheckLoadAndPlay( fadeIn, volumeValue, markAsLoop, markAsAmbient, delay, ignoreIfPlaying ) );
    }

    public IEnumerator CheckLoadAndPlay( bool fadeIn, float? volumeValue, bool markAsLoop, bool markAsAmbient, float delay, bool ignoreIfPlaying )
    {
        doFade = fadeIn;
        // A null volumeValue keeps the current volume, which the setter still reassigns to the
        // source.
        volume = volumeValue.HasValue ? volumeValue.Value : volume;
        loop = markAsLoop;

        isAmbient = markAsAmbient;
        ignoreAlreadyPlaying = ignoreIfPlaying;

        if( isAmbient )
        {
            SoundEngine.Instance.AddToAmbientList( this );
        }

        if( audioGameObject.audio.clip == null ) //not loaded
        {
            // Runs on SoundEngine's object; when isLoading is false, LoadSound starts playback
            // itself after loading, using the loop and doFade values stored above.
            SoundEngine.Instance.StartCoroutine( LoadSound() ); //this kicks off the play if it needs to
        }
        else //clip already loaded, yay
        {
            audioGameObject.audio.loop = loop;

            // When muted the coroutine ends before Play, so neither monitoring nor fading starts.
            if( SoundEngine.IsMuted || ( soundType == SoundTypes.music && SoundEngine.IsMusicMuted ) )
            {
                yield break;
            }

            if (delay > 0)
            {
                yield return new WaitForSeconds (delay);    
            }

            // With ignoreAlreadyPlaying set, a source that is already playing keeps going instead
            // of restarting; SoundEngine.PlaySound sets it for music.
            if ( !ignoreAlreadyPlaying || !audioGameObject.audio.isPlaying )
            {
                audioGameObject.audio.Play();
            }

            if (!loop)
            { //when not looping, start monitoring so we know when it's done
                SoundEngine.Instance.StartCoroutine (MonitorPlayBack ());
            }

            if (doFade)
            {
                // Volume drops to 0 after Play so FadeIn ramps from silence up to the stored
                // volume.
                audioGameObject.audio.volume = 0;
                SoundEngine.Instance.StartCoroutine (FadeIn ());
            }
        }
        yield return null;
    }


    public IEnumerator MonitorPlayBack()
    {
        if( soundType == SoundTypes.music )
        {
            SoundEngine.Instance.currentMusic = soundID;
        }

        // Clips of 10 ms or shorter take the polling branch below.
        float clipLength = audioGameObject.audio.clip.length;
        if( clipLength > 0.010f )
        {
            leadTimeReached = false;
            float audioTime = Time.time;
            //If we've got a sound length, use that to calculate
            while ((Time.time - audioTime) < audioGameObject.audio.clip.length)
            {
                // Example: a 10 s clip with 2 s lead fires the event on the first 10 ms tick at or
                // after 8 s; leadTimeReached keeps it to once per playback.
                if( leadTimeBeforeFadeOut > 0 && !leadTimeReached && ( Time.time - audioTime ) >= clipLength - leadTimeBeforeFadeOut )
                {
                    leadTimeReached = true;

                    if( LeadTimeToFadeOutReachedEvent != null )
                    {
                        LeadTimeToFadeOutReachedEvent( soundID );
                    }
                }

                // Timing comes from Time.time since monitoring began, not from the source's
                // playback position.
                yield return new WaitForSeconds( 0.010f );
            }   
        }
        else
        {
            //If we don't have a sound length, poll until it stops
            while (audioGameObject.audio.isPlaying)
            {
                yield return new WaitForSeconds( 0.010f );
            }   
        }

        if( isAmbient )
        {
            SoundEngine.Instance.RemoveFromAmbientList( this );
        }

        // In the timed branch this fires after the clip length has elapsed, even if the sound was
        // stopped earlier.
        if( PlaybackCompleteEvent != null )
        {
            PlaybackCompleteEvent( soundID );
        }
    }

    public void StopSound( bool fadeOut )
    {
        // With a fade the source is stopped only when FadeOut ends; removal from the ambient list
        // below happens at once either way.
        if( fadeOut )
        {
            SoundEngine.Instance.StartCoroutine( FadeOut () );
        }
        else
        {
            audioGameObject.audio.Stop();
        }

        if( isAmbient )
        {
            SoundEngine.Instance.RemoveFromAmbientList( this );
        }
    }

    public IEnumerator LoadSound()
    {
        // A playing source is not reloaded, and playback is not restarted.
        if( audioGameObject && audioGameObject.audio.isPlaying )
        {
            yield break;
        }

        // Resources.Load is synchronous; the yield below just waits one frame.
        AudioClip aud = Resources.Load( path ) as AudioClip;

        yield return aud;

        if( !aud )
        {
            Debug.LogError( "Audio file (" + soundID + ") not found at " + path );
            yield break;
        }

        audioGameObject.audio.clip = aud;

        // With doFade the source starts silent so FadeIn can ramp it up.
        audioGameObject.audio.volume = doFade ? 0 : volume;
        audioGameObject.audio.loop = loop;

        //3D settings
        audioGameObject.audio.spread = 180;
        audioGameObject.audio.minDistance = SoundEngine.Instance.minDistance;
        audioGameObject.audio.maxDistance = SoundEngine.Instance.maxDistance;

        // 2D and music sounds get panLevel 0; any other type is treated as 3D with panLevel 0.9
        // and logarithmic rolloff between SoundEngine's min and max distance.
        if( soundType == SoundTypes.type2D || soundType == SoundTypes.music ) //2D
        {
            audioGameObject.audio.panLevel = 0f;
            audioGameObject.audio.rolloffMode = AudioRolloffMode.Linear; //basically ignore logarithmic rolloff
        }
        else //3D
        {
            audioGameObject.audio.panLevel = 0.9f;
            audioGameObject.audio.rolloffMode = AudioRolloffMode.Logarithmic;
        }

        //now play
        if( !isLoading )
        {
            // A muted sound is still loaded and configured, but stopped instead of played.
            if( SoundEngine.IsMuted || ( soundType == SoundTypes.music && SoundEngine.IsMusicMuted ) )
            {
                audioGameObject.audio.Stop();
                yield break;
            }

            audioGameObject.audio.Play();

            if( !loop )
            {
                SoundEngine.Instance.StartCoroutine( MonitorPlayBack() );
            }

            Debug.Log ("IS PLAYING SOUND (" + soundID + ")? " +  audioGameObject.audio.isPlaying + ", volume: " + audioGameObject.audio.volume + ", length: " + audioGameObject.audio.clip.length);

            if( doFade )
            {
                SoundEngine.Instance.StartCoroutine( FadeIn () );
            }
        }

        // Cleared after the first load, so every later LoadSound that reaches this point plays the
        // clip.
        isLoading = false;
    }


    public IEnumerator FadeOut()
    {
        isFadingOut = true;

        if( FadeOutStartedEvent != null )
        {
            FadeOutStartedEvent( soundID );
        }

        // Ends when volume reaches 0, playback stops or a FadeIn begins; afterwards volume is
        // forced to 0 and the source is stopped.
        while( audioGameObject.audio.isPlaying && audioGameObject.audio.volume > 0 && !isFadingIn )
        {
            audioGameObject.audio.volume -= 0.025f;

            yield return new WaitForSeconds( fadeSliceTime );
        }

        isFadingOut = false;
        audioGameObject.audio.volume = 0;
        audioGameObject.audio.Stop();

        if( FadeOutEvent != null )
        {
            FadeOutEvent( soundID );
        }
    }

    public IEnumerator FadeIn()
    {
        isFadingIn = true;

        if( FadeInStartedEvent != null )
        {
            FadeInStartedEvent( soundID );
        }

        // Ramps toward the stored volume plus 0.05 headroom, capped at 1; for example, a target of
        // 0.5 from 0 takes about 22 steps before volume snaps back to 0.5.
        while( audioGameObject.audio.isPlaying && audioGameObject.audio.volume < volume + 0.05f && audioGameObject.audio.volume < 1 && !isFadingOut )
        {
            audioGameObject.audio.volume += 0.025f;

            yield return new WaitForSeconds( fadeSliceTime );
        }

        isFadingIn = false;
        audioGameObject.audio.volume = volume;

        if( FadeInEvent != null )
        {
            FadeInEvent( soundID );
        }
    }
}
