/*
 * Waits 3 s, then darkens the camera background by 0.02 per frame while its blue part is above
 * zero; at 4 s it loads UILoading.
 */
using UnityEngine;

public class UI_Loading0 : MonoBehaviour {
	private Camera								_MainCamera;
	private bool								_StartColorChange;
	
	void Start () {
		_MainCamera = transform.GetComponent<Camera>();
		Invoke("StartColorChange", 3f);
		Invoke("OnLoaded", 4f);
	}
	
	
	void Update () {
		if(_MainCamera.backgroundColor.b > 0 && _StartColorChange  ){
			_MainCamera.backgroundColor = new Color(_MainCamera.backgroundColor.r - 0.02f, _MainCamera.backgroundColor.g - 0.02f, _MainCamera.backgroundColor.b - 0.02f); 
		}
		
	}
	
	void StartColorChange(){
		_StartColorChange = true;
	}
	
	void OnLoaded(){
		Application.LoadLevel("UILoading");
	}
}
