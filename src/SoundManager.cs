/*
 * Persistent singleton holding one volume per SoundType, each starting at 1. Volumes change
 * through changeVolume or, while arrow keys are held, through Update. Either way
 * SoundVolumChangedEvent passes the type and new value to subscribers such as SoundTrigger.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour
{
    public enum SoundType {Any = 0, FX = 1, Music = 2};

    #region singleton
    private static SoundManager mInst;
    public static SoundManager instance { get { return mInst; } } //retourne l'instance

    void Awake()
    {
        if (mInst == null) mInst = this; //si je suis le seul je m'instancie
        else Destroy(gameObject);
        DontDestroyOnLoad(gameObject); //je ne veux pas me faire detruire entre les scenes

        // Values are boxed floats keyed by SoundType, so readers cast them back with (float).
        soundTypeVolumes = new Hashtable();
        foreach (SoundType soundtype in System.Enum.GetValues(typeof(SoundType)))
        {
            soundTypeVolumes.Add(soundtype, 1f);
        }
        
    }

    
    #endregion
    public event SoundVolumChangedHandler SoundVolumChangedEvent;

    public Hashtable soundTypeVolumes; //sound type, volume

    private void FireSoundVolumChangedEvent(SoundType type, float newVolume)
    {
        // With no subscribers the event field is null, so it is checked before raising.
        if (SoundVolumChangedEvent != null)
            SoundVolumChangedEvent(type, newVolume);
    }

    private void Update()
    {
       if(Input.GetKey(KeyCode.UpArrow))
       {
            // Up/Down step Music and Right/Left step FX by 0.01 per frame held, clamped to 0..1;
            // at 60 frames per second the full range takes about 1.7 s.
            soundTypeVolumes[SoundType.Music] =  Mathf.Min(1f, (float)soundTypeVolumes[SoundType.Music] + 0.01f); 
            FireSoundVolumChangedEvent(SoundType.Music, (float)soundTypeVolumes[SoundType.Music]);
       }
       if(Input.GetKey(KeyCode.DownArrow))
       {
           soundTypeVolumes[SoundType.Music] = Mathf.Max(0f, (float)soundTypeVolumes[SoundType.Music] - 0.01f); 
            FireSoundVolumChangedEvent(SoundType.Music, (float)soundTypeVolumes[SoundType.Music]);
       }

        if (Input.GetKey(KeyCode.RightArrow))
        {
            soundTypeVolumes[SoundType.FX] = Mathf.Min(1f, (float)soundTypeVolumes[SoundType.FX] + 0.01f);
            FireSoundVolumChangedEvent(SoundType.FX, (float)soundTypeVolumes[SoundType.FX]);
        }
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            soundTypeVolumes[SoundType.FX] = Mathf.Max(0f, (float)soundTypeVolumes[SoundType.FX] - 0.01f);
            FireSoundVolumChangedEvent(SoundType.FX, (float)soundTypeVolumes[SoundType.FX]);
        }
    }

    public void changeVolume(SoundType type, float newVolume)
    {
        // Unlike the arrow keys, no clamp is applied here; the value is stored and broadcast as
        // given.
        soundTypeVolumes[type] = newVolume;
        FireSoundVolumChangedEvent(type, newVolume);
    }

    public float getSoundTypeVolume(SoundType type)
    {
        return (float)soundTypeVolumes[type];
    }
}
