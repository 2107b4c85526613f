/*
 * Forces a 16:9 camera aspect and asks for 60 frames per second.
 */
using UnityEngine;

public class Preference : MonoBehaviour {
	public Camera 		mainCamera;
	
	void Start () {
		mainCamera.aspect = 1.7778f;
		Application.targetFrameRate = 60;
	}
	
	void Update () {
		
	}
}
