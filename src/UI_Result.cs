/*
 * Builds the result screen from the run stored in DataInGame. It saves a new best score and
 * submits the total of all best scores, decides win or loss against the level target, unlocks the
 * next level and localizes labels. The revive button is offered once per run through
 * _IsFirstRevive, which every leaving button but the video resets to true. With ShowAd on, a
 * banner shows each time and an interstitial every fifth result screen. A video watched to the end
 * sets _IsRevive and reloads the game scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UI_Result : MonoBehaviour {
	public UILabel							_LabelScore;
	public Transform						_ButtonVideo;
	public UILabel							_LabelBestScore;
	public UILabel							_LabelBestScoreTip;
	public UILabel							_LabelGold;
	public UILabel							_LabelWin;
	public UILabel							_LabelLose;
	public UILabel							_LabelLevelNum;
	public SpriteRenderer					_Background;
	public Transform						_ButtonNext;
	public Transform						_UIRoot;

	void Start () {
		_LabelScore.text = ""+DataInGame.Instance._Score;
		_LabelLevelNum.text = ""+DataInGame.Instance._CurLevel;
		// The score must beat the saved best strictly; a tie is neither saved nor submitted.
		if(DataInGame.Instance._Score > DataGame.Instance.LoadBestScore(DataInGame.Instance._CurLevel)){
			DataGame.Instance.SaveBestScore(DataInGame.Instance._Score, DataInGame.Instance._CurLevel);
			_LabelBestScoreTip.gameObject.SetActive(true);
			int totalScore = 0;
			// Sums BestScore1 to BestScore90; unplayed levels read as 0.
			for(int i=0;i<90;i++){
				totalScore += PlayerPrefs.GetInt("BestScore"+(i+1));
			}
			AndroidSDK.Instance.submitScore("YOUR_LEADERBOARD_ID", totalScore);
		}
		// Reaching the target is a win; in play the exact target fires the win effect and any
		// score above it plays the bigger success sound.
		if(DataInGame.Instance._Score >= DataInGame.Instance._LevelTargetScore[DataInGame.Instance._CurLevel-1]){
			Umeng.GA.FinishLevel(DataInGame.Instance._CurLevel.ToString());
			AudioController.Instance.playSFXWin();
			_LabelWin.gameObject.SetActive(true);
			_LabelLose.gameObject.SetActive(false);
			// Level 90 is the last, so it gets no Next button.
			if(DataInGame.Instance._CurLevel<90){
				_ButtonNext.gameObject.SetActive(true);
			}
			else{
				_ButtonNext.gameObject.SetActive(false);
			}

			// MaxLevel rises only when the highest unlocked level is won, so with MaxLevel 12,
			// winning level 12 gives 13 and winning level 5 changes nothing.
			if(DataInGame.Instance._CurLevel == PlayerPrefs.GetInt("MaxLevel")){
				PlayerPrefs.SetInt("MaxLevel", DataInGame.Instance._CurLevel+1);
			}
		}
		else{
			Umeng.GA.FailLevel(DataInGame.Instance._CurLevel.ToString());
			AudioController.Instance.playSFXLose();
			// After a loss, Next is still offered for a level already cleared, since the one after
			// it is unlocked.
			if(DataInGame.Instance._CurLevel < PlayerPrefs.GetInt("MaxLevel")){
				_ButtonNext.gameObject.SetActive(true);
			}
			else{
				_ButtonNext.gameObject.SetActive(false);
			}
			_LabelWin.gameObject.SetActive(false);
			_LabelLose.gameObject.SetActive(true);
		}
		_LabelBestScore.text = ""+DataGame.Instance.LoadBestScore(DataInGame.Instance._CurLevel);
		// The first result of a run uses up the revive; after a revive the flag is false and the
		// video button hides.
		if(DataInGame.Instance._IsFirstRevive){ DataInGame.Instance._IsFirstRevive = false; }
		else { _ButtonVideo.gameObject.SetActive(false); }
		_LabelGold.text = ""+PlayerPrefs.GetInt("Gold");

		_UIRoot.Find("Button_Video/Label").GetComponent<UILabel>().text = LocalizationTool.Instance.SetText(LocalizationTool.LabelID.REVIVE);
		_UIRoot.Find("Label_Level").GetComponent<UILabel>().text = LocalizationTool.Instance.SetText(LocalizationTool.LabelID.LEVEL);
		_UIRoot.Find("Label_Score").GetComponent<UILabel>().text = LocalizationTool.Instance.SetText(LocalizationTool.LabelID.SCORE);
		_UIRoot.Find("Label_BestScore").GetComponent<UILabel>().text = LocalizationTool.Instance.SetText(LocalizationTool.LabelID.BEST);
		_LabelWin.text = LocalizationTool.Instance.SetText(LocalizationTool.LabelID.WIN);
		_LabelLose.text = LocalizationTool.Instance.SetText(LocalizationTool.LabelID.LOSE);

		if(PlayerPrefs.GetInt("ShowAd") == 1){
			AndroidSDK.Instance.showBanner();
			// _AdShowCount cycles 0 to 4 and the interstitial shows only at 0, so one result
			// screen in five.
			if(DataInGame.Instance._AdShowCount == 0){
				if(DataInGame.Instance._ShowH5orAdmob == 0){
					DataInGame.Instance._ShowH5orAdmob = 1;
					AndroidSDK.Instance.showInsterstitialInPos(102);
				}
				else{
					DataInGame.Instance._ShowH5orAdmob = 0;
					AndroidSDK.Instance.showInsterstitialInPos(102);
				}
			}
			DataInGame.Instance._AdShowCount = (DataInGame.Instance._AdShowCount+1) %5;
		}
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			AndroidSDK.Instance.showInsterstitialInPos(103);
			AndroidSDK.Instance.exitGame();	
		}	
	}

	public void Button_Home(){
		AudioController.Instance.playSFXButtonClick();
		DataInGame.Instance._IsFirstRevive = true;
		Application.LoadLevel ("UIMain");
	}

	public void Button_Restart(){
		AndroidSDK.Instance.closeBanner();
		AudioController.Instance.playSFXButtonClick();
		// Random.Range with ints excludes the top, giving a color from 0 to 4.
		DataInGame.Instance._ColorID = Random.Range (0, 5);
		DataInGame.Instance._IsFirstRevive = true;
		Application.LoadLevel ("GameScene");
	}

	public void Button_LeaderBoard(){
	}

	public void Button_Next(){
		AndroidSDK.Instance.closeBanner();
		DataInGame.Instance._IsFirstRevive = true;
		// Relies on Start showing Next only when the following level exists and is unlocked.
		DataInGame.Instance._CurLevel += 1;
		Application.LoadLevel ("GameScene");
	}

	public void Button_Shop(){
		DataInGame.Instance._IsFirstRevive = true;
		AudioController.Instance.playSFXButtonClick();
		Application.LoadLevel("UISelect");
	}

	public void Button_Level(){
		DataInGame.Instance._IsFirstRevive = true;
		AudioController.Instance.playSFXButtonClick();
		Application.LoadLevel("UILevel");
	}

	public void Button_Video(){
		ShowOptions options = new ShowOptions();
		// Pauses the game while the video plays.
		options.pause = true;
		options.resultCallback = delegate(ShowResult result) {
			switch(result){
			// Only a finished video grants the revive; a skip does nothing and a failure shows a
			// message.
			case ShowResult.Finished:
				AndroidSDK.Instance.closeBanner();
				Debug.Log("The ad was successfully shown.");
				DataInGame.Instance._IsRevive = true;
				Application.LoadLevel("GameScene");
				break;
			case ShowResult.Skipped:
				Debug.Log("The ad was skipped before reaching the end.");
				break;
			case ShowResult.Failed:
				Debug.LogError("The ad failed to be shown.");
				AndroidSDK.Instance.showInfo("Sorry, Video ads is not ready, please try later"); 
				break;
			}
		};
		Advertisement.Show(null, options);
	}

	public void Button_RemoveAd(){
	}

	/// <summary>
	/// Billing ID 2 clears ShowAd for good, which turns off the ads this screen and the main menu
	/// show; other IDs are ignored.
	/// </summary>
	void onPaymentSuccess(int billingId, string data)
	{
		switch (billingId)
		{
		case 2:
			PlayerPrefs.SetInt("ShowAd",0);
			break;
		default:
			break; 
		}
	}
}
