/*
 * Moves an enemy car along its local z until it reaches z 0, then switches on the parent's
 * RotateObject so the car starts circling.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

	Transform _Car;
	float _Speed;

	// Use this for initialization
	void Start () 
	{
		_Car = transform.Find("Car");
		// Converts degrees to radians and doubles the result: a _RotateSpeed of 90 gives
		// 90/360*2π*2 ≈ 3.14 per physics step.
		_Speed = transform.GetComponent<RotateObject>()._RotateSpeed/360f*Mathf.PI*2*2f;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	void FixedUpdate()
	{
		if(transform.GetComponent<RotateObject>()._RotateDirection == 1)
		{
			if(_Car.localPosition.z > 0)
				_Car.Translate(new Vector3(0, 0, -_Speed), Space.Self);
			else if(!transform.GetComponent<RotateObject>()._IsRotateEnable)
				transform.GetComponent<RotateObject>()._IsRotateEnable = true;
		}
		else
		{
			if(_Car.localPosition.z < 0)
				_Car.Translate(new Vector3(0, 0, -_Speed), Space.Self);
			else if(!transform.GetComponent<RotateObject>()._IsRotateEnable)
				transform.GetComponent<RotateObject>()._IsRotateEnable = true;
		}
	}
}
