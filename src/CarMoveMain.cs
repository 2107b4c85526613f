using UnityEngine;

public class CarMoveMain : MonoBehaviour {

	Transform _Transform;

	// Use this for initialization
	void Start () 
	{
		_Transform = transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Moves 0.02 units per frame, so speed depends on frame rate.
		_Transform.Translate(new Vector3(0, 0, -0.02f), Space.Self);
		// Once past x 20, the car wraps back to a fixed start point.
		if(_Transform.localPosition.x > 20)
			_Transform.localPosition = new Vector3(-34.6f, -2.4f, 13.1f);
	}

	void FixedUpdate()
	{
		
	}
}
