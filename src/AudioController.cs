/*
 * Owns the game's sounds on one persistent object: a background track that loops from Awake onward
 * and ten effects, each on its own AudioSource so effects can overlap each other and the music.
 * Other code reaches it through Instance, which finds an existing controller or builds one on a
 * new object that survives scene loads. Muting works by volume alone: musicOff sets every source
 * to 0 and musicOn puts back the levels Awake set, so the looping music keeps running while muted.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {
	//单例模式
	private static AudioController _Instance;
	/// <summary>
	/// Lazy lookup: the first access searches loaded objects, and only if none exists creates a
	/// container named _AudioController; later accesses return the cached reference.
	/// </summary>
	public static AudioController Instance {
		get {
			if (_Instance == null) {
				_Instance = FindObjectOfType (typeof(AudioController)) as AudioController;
				if (_Instance == null) {
					GameObject container = new GameObject("_AudioController");
					DontDestroyOnLoad (container);
					_Instance = container.AddComponent<AudioController>();
				}
			}
			return _Instance;
		}
	}

	/// <summary>
	/// Clips are assigned in the Inspector; Awake copies each into its matching source, so changing
	/// a clip field after Awake leaves that source's clip as it was.
	/// </summary>
	public AudioClip _ACMusicBackground;
	public AudioClip _ACSFXButtonClick;
	public AudioClip _ACSFXDie;
	public AudioClip _ACSFXBrake;
	public AudioClip _ACSFXSuccess;
	public AudioClip _ACSFXSuccessSuper;
	public AudioClip _ACSFXSpeed;
	public AudioClip _ACSFXWin;
	public AudioClip _ACSFXLose;
	public AudioClip _ACSFXCompleteMission;
	public AudioClip _ACSFXUnlock;

	AudioSource _ASMusicBackground;
	AudioSource _ASSFXButtonClick;
	AudioSource _ASSFXDie;
	AudioSource _ASSFXBrake;
	AudioSource _ASSFXSuccess;
	AudioSource _ASSFXSuccessSuper;
	AudioSource _ASSFXSpeed;
	AudioSource _ASSFXWin;
	AudioSource _ASSFXLose;
	AudioSource _ASSFXCompleteMission;
	AudioSource _ASSFXUnlock;

	void Awake() {
		// The first controller stays Instance; a later one, as in a scene loaded again, removes itself.
		if (_Instance != null && _Instance != this) {
			Destroy (this);
			return;
		}
		_Instance = this;
		// Keeping the object across scene loads lets the music carry on between scenes instead of
		// starting again.
		DontDestroyOnLoad (_Instance.gameObject);

		_ASMusicBackground = gameObject.AddComponent<AudioSource>();
		_ASMusicBackground.clip = _ACMusicBackground;
		// Per-source levels set here are repeated in musicOn; a change to one level has to be made
		// in both places or unmuting gives a different mix.
		_ASMusicBackground.volume = 0.2f;
		_ASMusicBackground.loop = true;
		_ASMusicBackground.Play ();

		_ASSFXButtonClick = gameObject.AddComponent<AudioSource>();
		_ASSFXButtonClick.clip = _ACSFXButtonClick;
		_ASSFXButtonClick.volume = 1f;

		_ASSFXDie = gameObject.AddComponent<AudioSource>();
		_ASSFXDie.clip = _ACSFXDie;
		_ASSFXDie.volume = 1f;

		_ASSFXBrake = gameObject.AddComponent<AudioSource>();
		_ASSFXBrake.clip = _ACSFXBrake;
		_ASSFXBrake.volume = 1f;

		_ASSFXSuccess = gameObject.AddComponent<AudioSource>();
		_ASSFXSuccess.clip = _ACSFXSuccess;
		_ASSFXSuccess.volume = 0.8f;

		_ASSFXSuccessSuper = gameObject.AddComponent<AudioSource>();
		_ASSFXSuccessSuper.clip = _ACSFXSuccessSuper;
		_ASSFXSuccessSuper.volume = 0.6f;

		_ASSFXSpeed = gameObject.AddComponent<AudioSource>();
		_ASSFXSpeed.clip = _ACSFXSpeed;
		_ASSFXSpeed.volume = 0.2f;

		_ASSFXWin = gameObject.AddComponent<AudioSource>();
		_ASSFXWin.clip = _ACSFXWin;
		_ASSFXWin.volume = 1f;

		_ASSFXLose = gameObject.AddComponent<AudioSource>();
		_ASSFXLose.clip = _ACSFXLose;
		_ASSFXLose.volume = 1f;

		_ASSFXCompleteMission = gameObject.AddComponent<AudioSource>();
		_ASSFXCompleteMission.clip = _ACSFXCompleteMission;
		_ASSFXCompleteMission.volume = 1f;

		_ASSFXUnlock = gameObject.AddComponent<AudioSource>();
		_ASSFXUnlock.clip = _ACSFXUnlock;
		_ASSFXUnlock.volume = 1f;
	}

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Restores the volumes from Awake, e.g. music back to 0.2, the speed effect to 0.2, and most
	/// effects to 1.
	/// </summary>
	public void musicOn()
	{
		_ASMusicBackground.volume = 0.2f;
		_ASSFXButtonClick.volume = 1f;
		_ASSFXDie.volume = 1f;
		_ASSFXBrake.volume = 1f;
		_ASSFXSuccess.volume = 0.8f;
		_ASSFXSuccessSuper.volume = 0.6f;
		_ASSFXSpeed.volume = 0.2f;
		_ASSFXWin.volume = 1f;
		_ASSFXLose.volume = 1f;
		_ASSFXCompleteMission.volume = 1f;
		_ASSFXUnlock.volume = 1f;
	}

	public void musicOff()
	{
		_ASMusicBackground.volume = 0f;
		_ASSFXButtonClick.volume = 0f;
		_ASSFXDie.volume = 0f;
		_ASSFXBrake.volume = 0f;
		_ASSFXSuccess.volume = 0f;
		_ASSFXSuccessSuper.volume = 0f;
		_ASSFXSpeed.volume = 0f;
		_ASSFXWin.volume = 0f;
		_ASSFXLose.volume = 0f;
		_ASSFXCompleteMission.volume = 0f;
		_ASSFXUnlock.volume = 0f;
	}

	/// <summary>
	/// Each play method restarts its own source, so calling it again before the clip ends cuts the
	/// earlier play short rather than layering a second copy.
	/// </summary>
	public void playSFXButtonClick()
	{
		_ASSFXButtonClick.Play ();
	}

	public void playSFXDie()
	{
		_ASSFXDie.Play ();
	}

	public void playSFXBrake()
	{
		_ASSFXBrake.Play ();
	}

	public void playSFXSuccess()
	{
		_ASSFXSuccess.Play ();
	}

	public void playSFXSuccessSuper()
	{
		_ASSFXSuccessSuper.Play ();
	}

	public void playSFXSpeed()
	{
		_ASSFXSpeed.Play ();
	}

	public void playSFXWin()
	{
		_ASSFXWin.Play ();
	}

	public void playSFXLose()
	{
		_ASSFXLose.Play ();
	}

	public void playSFXCompleteMission()
	{
		_ASSFXCompleteMission.Play ();
	}

	public void playSFXUnlock()
	{
		_ASSFXUnlock.Play ();
	}

	public void playPiano(string pianoKeyName)
	{

	}
}
