using UnityEngine;

public class Example : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
		// App Store is your channel 
		// If sent and receive data to the device, you must call this method.
		Umeng.Analytics.StartWithAppKeyAndChannelId("app key", "App Store");
		
		// This code is to create the event log.
		// The platform will see the log,
		Umeng.Analytics.SetLogEnabled(true);
		
	}
	
	void OnGUI(){
		
		if (GUI.Button (new Rect (150,100,500,100), "StartLevel")) {
			
			// Keep this name identical to the one passed to FinishLevel below, since the existing
			// comment pairs the two calls by that level name.
			Umeng.GA.StartLevel ("your level name");
		} 

		//If you need to track a counting event, you should call this method to note the end of this event, 
		//assuming you have already called StartLevel(your level name).
		if (GUI.Button (new Rect (150,300,500,100), "FinishLevel")) {
			
			Umeng.GA.FinishLevel ("your level name");
		} 
		 
		}
		
		
}
