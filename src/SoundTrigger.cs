/*
 * Plays a random clip from audioClips when the selected Trigger event occurs, on an AudioSource
 * that it adds if missing. Its volume is the SoundManager volume for its type times baseVolume,
 * kept current through SoundVolumChangedEvent. For OnDestroy and OnDisable the sound moves to a
 * temporary object so it can outlive this one.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundTrigger : MonoBehaviour {

    public enum Trigger{OnStart = 0, OnDestroy = 1, OnCollisionEnter = 2, OnTriggerEnter = 3, OnEnable = 4, OnDisable = 5, OnClick = 6, OnMouseOver = 7, OnMouseOut = 8, OnPress=9, OnRelease = 10, OnDemand = 11};
	public SoundManager.SoundType type;
	public Trigger trigger;
	public List<AudioClip> audioClips = new List<AudioClip>();
	protected AudioSource audioSource;
	public bool loop;
	public float pitch = 1f;
	public float baseVolume = 1f;


    void Awake()
    {
        initializeTrigger();
    }

    public void initializeTrigger()
    {

        if (GetComponent<AudioSource>() == null)
        {
            gameObject.AddComponent<AudioSource>();
        }
        audioSource = GetComponent<AudioSource>();
        // playOnAwake is off so sound starts only through a trigger.
        audioSource.playOnAwake = false;
        setBaseVolume(baseVolume);
        setLoop(loop);
        setPitch(pitch);
    }

	// Use this for initialization
	void Start () {
		if (SoundManager.instance != null)
			SoundManager.instance.SoundVolumChangedEvent+= new SoundVolumChangedHandler(onSoundVolumeChanged);

		if(trigger == Trigger.OnStart && audioClips.Count> 0)
			playRandomClip();
	}

    void OnDestroy()
    {
        if(trigger == Trigger.OnDestroy && audioClips.Count > 0)
        {
            // This object is going away, so playing here would be cut off; a separate copy plays
            // the clip instead.
            createObjectToPlayClip(audioClips[Random.Range(0, audioClips.Count)]);
        }

		if (SoundManager.instance != null)
			SoundManager.instance.SoundVolumChangedEvent -= new SoundVolumChangedHandler(onSoundVolumeChanged);
    }
	private void onSoundVolumeChanged(SoundManager.SoundType typeConcerned, float volume)
	{
		if (type == typeConcerned)
			audioSource.volume = volume * baseVolume;
	}

	public void setPitch(float newPitch)
	{
		audioSource.pitch = newPitch;
	}

	public void setLoop(bool newLoop)
	{
		audioSource.loop = newLoop;
	}

	public void setBaseVolume(float newBaseVolume)
	{
        audioSource.volume = newBaseVolume;
        if (SoundManager.instance != null)
			audioSource.volume = (float)SoundManager.instance.soundTypeVolumes[type] * newBaseVolume;
	}

	void OnCollisionEnter(Collision collision) {
		if(trigger == Trigger.OnCollisionEnter && audioClips.Count> 0)
			playRandomClip();
	}

	void OnTriggerEnter(Collider other) {
		if(trigger == Trigger.OnTriggerEnter && audioClips.Count> 0)
			playRandomClip();
	}

	void OnEnable(){
        if(trigger == Trigger.OnEnable && audioClips.Count> 0)
			playRandomClip();
	}

	void OnDisable(){
		if(trigger == Trigger.OnDisable && audioClips.Count> 0)
        {
            createObjectToPlayClip(audioClips[Random.Range(0, audioClips.Count)]);
        }
	}

    private void createObjectToPlayClip(AudioClip clip)
    {
        GameObject tempAudioPlayer = new GameObject("Temp" + name);
        tempAudioPlayer.transform.position = transform.position;
        tempAudioPlayer.transform.rotation = transform.rotation;
        // Parenting under SoundManager, which survives scene loads, keeps the player alive past
        // this object; this requires SoundManager.instance to exist.
        tempAudioPlayer.transform.parent = SoundManager.instance.transform;
        
        // AddComponent runs the new trigger's Awake at once with default fields, so the settings
        // are copied afterwards and initializeTrigger is called again to apply them; its OnStart
        // trigger then plays the clip in Start.
        tempAudioPlayer.AddComponent<SoundTrigger>();
        SoundTrigger disableSoundTrigger = tempAudioPlayer.GetComponent<SoundTrigger>();
        disableSoundTrigger.audioClips.Add(clip);
        disableSoundTrigger.baseVolume = baseVolume;
        disableSoundTrigger.loop = loop;
        disableSoundTrigger.pitch = pitch;
        disableSoundTrigger.trigger = Trigger.OnStart;
        disableSoundTrigger.type = type;
        disableSoundTrigger.initializeTrigger();

        // The copy is destroyed once the clip's length has passed, so a looping copy stops at that
        // point.
        Destroy(tempAudioPlayer, clip.length);
    }

	void OnHover(bool isOver){
		if((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut))
			playRandomClip();
	}

	void OnPress(bool isPressed){
		if((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))
			playRandomClip();
	}

	void OnClick(){
		if(enabled && trigger == Trigger.OnClick)
			playRandomClip();
	}

	private void playRandomClip()
	{
		// Random.Range with ints excludes the upper bound, so any index from 0 to Count-1 can be
		// picked.
		audioSource.clip = audioClips[Random.Range(0, audioClips.Count)];
		audioSource.Play();
	}

	public void playSound()
	{
		if(trigger == Trigger.OnDemand && audioClips.Count> 0)
			playRandomClip();
	}

	public void stopSound()
	{
		audioSource.Stop();
	}

	public bool isPlaying()
	{
		return audioSource.isPlaying;
	}

}
