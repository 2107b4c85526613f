/*
 * Level-select button that treats its child label as the level number and starts that level if
 * unlocked.
 */
using UnityEngine;

public class ButtonSelectLevel : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void OnClick()
	{
		string labelContent = transform.Find("Label").GetComponent<UILabel>().text;

		Debug.Log(labelContent);
		
		int num = int.Parse(labelContent);
		
		// With MaxLevel 3, a button labelled 4 does nothing, while 3 loads GameScene.
		if(num <= PlayerPrefs.GetInt("MaxLevel"))
		{
			AndroidSDK.Instance.closeBanner();
			Umeng.GA.StartLevel(labelContent);
			
			DataInGame.Instance._CurLevel = num;
			Application.LoadLevel("GameScene");
		}
	}
}
