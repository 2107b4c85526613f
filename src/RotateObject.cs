/*
 * Each physics step, while enabled and during play, spins this object about its up axis by
 * _RotateSpeed times _RotateDirection degrees.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour {
	private Transform						_Transform;

	public int								_RotateDirection;
	public float							_RotateSpeed;
	public bool								_IsRotateEnable;
	
	void Start () {
		_Transform = transform;
	}

	void Update () {
		
	}

	void FixedUpdate(){
		if(_IsRotateEnable && GameScene._Instance._IsGameStart && !GameScene._Instance._IsGameOver){
			_Transform.Rotate(Vector3.up, _RotateSpeed * _RotateDirection);
		}
	}
}
