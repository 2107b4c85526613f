/*
 * Runs the main menu. Ads are set up in Awake, the music buttons and AudioController follow the
 * saved IsMusicOn choice, and the title image is localized. Play and Shop both open the UISelect
 * scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UI_Main : MonoBehaviour {
	public Transform 			_ButtonMusicOn;
	public Transform 			_ButtonMusicOff;
	public SpriteRenderer		_Background;
	public Transform			_Title;

	void Awake(){
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
		Advertisement.allowPrecache = true;
	}
	void Start () {
		// Music is on only when IsMusicOn is 1. DataGame seeds it to 1 on first launch, so music starts
		// on.
		if(PlayerPrefs.GetInt("IsMusicOn") == 1){
			_ButtonMusicOn.gameObject.SetActive(true);
			_ButtonMusicOff.gameObject.SetActive(false);
			AudioController.Instance.musicOn();
		}
		else{
			_ButtonMusicOn.gameObject.SetActive(false);
			_ButtonMusicOff.gameObject.SetActive(true);
			AudioController.Instance.musicOff();
		}

		LocalizationTool.Instance.SetImg(_Title);
	}

	void showAD(){
		// Works only with ShowAd set to 1. The interstitial shows on both branches, and
		// _ShowH5orAdmob just flips between 0 and 1 on each call.
		if(PlayerPrefs.GetInt("ShowAd") == 1){
			if(DataInGame.Instance._ShowH5orAdmob == 0){
				DataInGame.Instance._ShowH5orAdmob = 1;
				AndroidSDK.Instance.showInsterstitial();
			}
			else{
				DataInGame.Instance._ShowH5orAdmob = 0;
				AndroidSDK.Instance.showInsterstitial();
			}
		}
	}

	void Update () {
		// The back key shows the interstitial at position 103, then asks the SDK to quit; the
		// level and result screens do the same.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			AndroidSDK.Instance.showInsterstitialInPos(103);
			AndroidSDK.Instance.exitGame();	
		}	
	}
	void FixedUpdate(){
		
	}
	
	public void Button_Play(){
		AudioController.Instance.playSFXButtonClick();
		Application.LoadLevel ("UISelect");
	}

	public void Button_Shop(){
		AudioController.Instance.playSFXButtonClick();
		Application.LoadLevel ("UISelect");
	}

	public void Button_MusicOn(){
		AudioController.Instance.playSFXButtonClick();
		AudioController.Instance.musicOn();
		_ButtonMusicOn.gameObject.SetActive(true);
		_ButtonMusicOff.gameObject.SetActive(false);
		// Saved so Start restores this choice on the next visit and on later launches.
		PlayerPrefs.SetInt("IsMusicOn", 1);
	}

	public void Button_MusicOff(){
		AudioController.Instance.musicOff();
		_ButtonMusicOn.gameObject.SetActive(false);
		_ButtonMusicOff.gameObject.SetActive(true);
		// Stored as 0, which Start treats as off.
		PlayerPrefs.SetInt("IsMusicOn", 0);
	}

	public void Button_LeaderBoard(){
	}

	public void Button_Rate(){
	}
}
