/*
 * Runs the startup splash: it creates the global controller once, turns music off, starts
 * analytics and fades the camera background. From 1 s the background brightens by 0.01 per frame
 * until its blue part reaches 1. From 3.5 s it darkens by 0.02 per frame until blue reaches 0, and
 * at 4.5 s the main menu loads.
 */
using UnityEngine;

public class UI_Loading : MonoBehaviour {
	private Camera								_MainCamera;
	private bool								_StartColorChange;
	private bool								_StartColorChange1;
	public Transform							_title;
	/// <summary>
	/// Static, so it outlives scene loads and a return to this scene makes no second controller.
	/// </summary>
	public static bool							_DidGameGlobalControllerCreate = false;
	public GameObject							_GameGlobalControllerPrefab;
	private GameObject							_GameGlobalControllerClone;
	
	void Start () {
		_MainCamera = transform.GetComponent<Camera>();
		if(!_DidGameGlobalControllerCreate){
			_GameGlobalControllerClone = Instantiate(_GameGlobalControllerPrefab);
			_DidGameGlobalControllerCreate = true;
		}
		Invoke("StartColorChange", 1f);
		Invoke("StartColorChange1", 3.5f);
		Invoke("OnLoaded", 4.5f);
		AudioController.Instance.musicOff();
		Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "LoopDrive");
	}
	
	
	void Update () {
		if(_MainCamera.backgroundColor.b < 1 && _StartColorChange  ){
			_MainCamera.backgroundColor = new Color(_MainCamera.backgroundColor.r + 0.01f, _MainCamera.backgroundColor.g + 0.01f, _MainCamera.backgroundColor.b + 0.01f); 
		}
		if(_MainCamera.backgroundColor.b > 0 && _StartColorChange1  ){
			_MainCamera.backgroundColor = new Color(_MainCamera.backgroundColor.r - 0.02f, _MainCamera.backgroundColor.g - 0.02f, _MainCamera.backgroundColor.b - 0.02f); 
		}
	
	}

	void StartColorChange(){
		_StartColorChange = true;
	}

	void StartColorChange1(){
		// Clears the brighten flag so the two fades never run in the same frame.
		_StartColorChange = false;
		_StartColorChange1 = true;
	}

	void OnLoaded(){
		Application.LoadLevel("UIMain");
	}
}
