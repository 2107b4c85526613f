/*
 * Sets up level select. It collects 90 level buttons over six pages of 15, marks each playable or
 * locked by the MaxLevel preference, and shows each level's map background. It then scrolls to the
 * page of the highest unlocked level and shows the sum of all saved best scores. Button_StartGame
 * takes a level number as text, stores it in DataInGame and loads the game scene.
 */
using UnityEngine;

public class UI_Level : MonoBehaviour {
	public Transform[]	_Page;
	public UIScrollView	_ScrollView;
	public UILabel		_LabelTotalScore;
	/// <summary>
	/// Sized 100, but only the first 90 entries are filled and read.
	/// </summary>
	private Transform[]	_ButtonLevel = new Transform[100];

	void Start () {
		for(int i=0;i<15;i++){
			// Page p holds ButtonLevel(15p+1) to ButtonLevel(15p+15), so index 32 is ButtonLevel33
			// on the third page.
			_ButtonLevel[0+i] = _Page[0].Find("Grid/ButtonLevel"+(0+i+1));
			_ButtonLevel[15+i]= _Page[1].Find("Grid/ButtonLevel"+(15+i+1));
			_ButtonLevel[30+i]= _Page[2].Find("Grid/ButtonLevel"+(30+i+1));
			_ButtonLevel[45+i]= _Page[3].Find("Grid/ButtonLevel"+(45+i+1));
			_ButtonLevel[60+i]= _Page[4].Find("Grid/ButtonLevel"+(60+i+1));
			_ButtonLevel[75+i]= _Page[5].Find("Grid/ButtonLevel"+(75+i+1));
		}

		for(int i=0;i<90;i++){
			// Levels up to MaxLevel are playable; cleared ones below it get a trophy, MaxLevel
			// itself does not.
			if(i+1 <= PlayerPrefs.GetInt("MaxLevel")){
				_ButtonLevel[i].Find("Label").gameObject.SetActive(true);
				_ButtonLevel[i].Find("Label/Label").GetComponent<UILabel>().text = ""+DataGame.Instance.LoadBestScore(i+1);
				_ButtonLevel[i].Find("SpriteLock").gameObject.SetActive(false);
				if(i+1 == PlayerPrefs.GetInt("MaxLevel")){
					_ButtonLevel[i].Find("SpriteTrophy").gameObject.SetActive(false);
				}
				else{
					_ButtonLevel[i].Find("SpriteTrophy").gameObject.SetActive(true);
				}
			}
			else{
				_ButtonLevel[i].Find("Label").gameObject.SetActive(false);
				_ButtonLevel[i].Find("SpriteLock").gameObject.SetActive(true);
				_ButtonLevel[i].Find("SpriteTrophy").gameObject.SetActive(false);
			}
			for(int j=0;j<5;j++){
				// _LevelMapID holds a map index from 0 to 4 and every other background is hidden,
				// so ID 2 leaves only Map3.
				if(j != DataInGame.Instance._LevelMapID[i]){
					_ButtonLevel[i].Find("Bg/Map"+(j+1)).gameObject.SetActive(false);
				}
			}
		}

		// Pages are 1280 units wide; MaxLevel 31 gives 30/15 = 2, a shift of -2560, and the clamp
		// keeps MaxLevel 91 on page 5.
		int pageNum = Mathf.Clamp((PlayerPrefs.GetInt("MaxLevel")-1) / 15, 0, 5);
		_ScrollView.MoveRelative(new Vector3(-1280 * pageNum, 0,0));

		int totalScore = 0;
		for(int i=0;i<90;i++){
			totalScore += PlayerPrefs.GetInt("BestScore"+(i+1));
		}
		_LabelTotalScore.text = "" + totalScore;
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			AndroidSDK.Instance.showInsterstitialInPos(103);
			AndroidSDK.Instance.exitGame();	
		}	
	}

	public void Button_StartGame(string levelID){
		AndroidSDK.Instance.closeBanner();
		// int.Parse throws if the text is not a whole number.
		DataInGame.Instance._CurLevel = int.Parse(levelID);
		Application.LoadLevel("GameScene");
	}

	public void Button_Back(){
		AudioController.Instance.playSFXButtonClick();
		Application.LoadLevel("UIMain");
	}

	public void Button_Shop(){
		AudioController.Instance.playSFXButtonClick();
		Application.LoadLevel("UISelect");
	}

	public void Button_LeaderBoard(){
		AndroidSDK.Instance.showLeaderboards();
	}
}
