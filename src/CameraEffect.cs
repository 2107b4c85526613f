/*
 * Shakes the camera sideways for a set number of frames once startShake is called, leaving y and z
 * untouched.
 */
using UnityEngine;

public class CameraEffect : MonoBehaviour 
{
	Transform _Transform;
	int _shakeTime;
	float _radius;

	bool _IsShakeStarted;
	
	// Use this for initialization
	void Start () 
	{
		_Transform = transform;
		_IsShakeStarted = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!_IsShakeStarted)
			return;

		if(_shakeTime > 0)
		{
			_shakeTime--;
			
			// The sign alternates each frame and the offset shrinks: startShake(4, 0.1) gives x =
			// -0.3, 0.2, -0.1, then 0, so the shake centres on world x 0 and ends there.
			if(_shakeTime%2 == 0 && _shakeTime != 0)
			{
				_Transform.position = new Vector3(_shakeTime*_radius, _Transform.position.y, _Transform.position.z);
			}
			else
			{
				_Transform.position = new Vector3(-_shakeTime*_radius, _Transform.position.y, _Transform.position.z);
			}
			
			if(_shakeTime == 0)
			{
				_Transform.position = new Vector3(0, _Transform.position.y, _Transform.position.z);
			}
		}
	}

	public void startShake(int time, float radius)
	{
		_shakeTime = time;
		_radius = radius;
		_IsShakeStarted = true;
	}

	void shake()
	{

	}
}
