using UnityEngine;

public class BrakeMark : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// A brake mark removes itself one second after it appears, so marks do not pile up.
		Invoke ("DestroySelf", 1f);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void DestroySelf()
	{
		Destroy (transform.gameObject);
	}
}
