/*
 * Sets up and runs one round of play. Awake restores or resets the score, shows only the chosen
 * car, picks day or night, and instantiates the current level's prefab; GameStart hides the intro,
 * replays the accelerate and brake hint tweens and starts enemy spawning. Score and gold update
 * their labels as they change, and GameOver hands the score to DataInGame before loading the
 * result scene.
 */
using UnityEngine;

public class GameScene : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake so other objects in the scene can call into this round.
	/// </summary>
	public static GameScene _Instance;

	public Camera _MainCamera;
	
	[HideInInspector]
	public Transform[] _Player = new Transform[10];

	[HideInInspector]
	public GameObject _LevelController;
	
	public bool _IsGameOver;

	public bool _IsGameStart;

	public Transform _CarList;

	int _CurPlayerID;

	public ParticleSystem _ParticlePlayerDie;

	int _DayorNight;
	public Transform _ImageNight;

	public Transform _StartLine;
	
	public UILabel _LabelScore;
	public UILabel _LabelTarget;
	public UILabel _LabelGold;
	public int _Score;
	public Transform _LabelIntro;

	public Transform _SpriteAddGold;
	public Transform _SpriteWin;
	public Transform _SpriteAcc;
	public Transform _SpriteDec;

	// Use this for initialization
	void Awake () 
	{
		_Instance = this;
		
		_IsGameStart = false;
		
		//Revive Mechanism
		if(DataInGame.Instance._IsRevive)
		{
			// A revive keeps the score saved in DataInGame and consumes the flag, so the next load
			// starts from 0.
			_Score = DataInGame.Instance._Score;
			DataInGame.Instance._IsRevive = false;
		}
		else
		{
			_Score = 0;
		}
		// Cleared in both cases so an old score does not carry into a later round; GameOver writes
		// the new one back.
		DataInGame.Instance._Score = 0;
		_LabelScore.text = "" + _Score;
		_LabelGold.text = "" + PlayerPrefs.GetInt("Gold");

		Debug.Log("Step 1");

		//Set Player
		_CurPlayerID = PlayerPrefs.GetInt ("CurPlayer");
		// Car IDs are 1-based: CurPlayer 3 activates Car3, stored at _Player[2], and hides the
		// other nine.
		for (int i = 1; i <= _Player.Length; i++) 
		{
			_Player[i-1] = _CarList.Find("Car"+i);
			if(i != _CurPlayerID)
			{
				_Player[i-1].gameObject.SetActive(false);
			}
			else
			{
				_Player[i-1].gameObject.SetActive(true);
			}
		}

		Debug.Log ("Step 2");

		// Random.Range with ints excludes the upper bound, so this is 0 or 1 with equal odds; 0
		// means night, turning on the car's light and the night overlay.
		_DayorNight = Random.Range (0, 2);
		if (_DayorNight == 0) 
		{
			_Player[_CurPlayerID-1].Find ("Point light").gameObject.SetActive(true);
			_ImageNight.gameObject.SetActive(true);
		} 
		else 
		{
			_Player[_CurPlayerID-1].Find ("Point light").gameObject.SetActive(false);
			_ImageNight.gameObject.SetActive(false);
		}
		
		Debug.Log ("Step 3");
		
		//Set Level
		GameObject temp = Resources.Load("Level/LevelController"+DataInGame.Instance._CurLevel) as GameObject;
		// The current level number picks prefab LevelController<n>; its target score is shown
		// before a copy is instantiated.
		int mapID = (int)(temp.GetComponent<LevelController>()._LevelData._MapID);//Set Map Level
		_LabelTarget.text = "" + temp.GetComponent<LevelController>()._LevelData._TargetScore;
		_LevelController = Instantiate (temp) as GameObject;
		
		//Set Text
		_LabelIntro.Find ("Label_Tip 1").GetComponent<UILabel> ().text = LocalizationTool.Instance.SetText (LocalizationTool.LabelID.TAP_RIGHT);
		_LabelIntro.Find ("Label_Tip 2").GetComponent<UILabel> ().text = LocalizationTool.Instance.SetText (LocalizationTool.LabelID.TAP_LEFT);
	}

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void FixedUpdate()
	{
		
	}

	public void GameStart()
	{
		_IsGameStart = true;
		_LabelIntro.gameObject.SetActive(false);
		
		//SpriteAcc Rebound
		_SpriteAcc.GetComponent<TweenAlpha>().enabled = false;
		_SpriteAcc.GetComponent<UISprite>().alpha = 1;
		_SpriteAcc.GetComponent<TweenScale>().ResetToBeginning();
		_SpriteAcc.GetComponent<TweenScale>().Play();
		_SpriteAcc.GetComponent<TweenPosition>().ResetToBeginning();
		_SpriteAcc.GetComponent<TweenPosition>().Play();
		
		
		//SpriteDec Rebound
		_SpriteDec.GetComponent<TweenAlpha>().enabled = false;
		_SpriteDec.GetComponent<UISprite>().alpha = 1;
		_SpriteDec.GetComponent<TweenScale>().ResetToBeginning();
		_SpriteDec.GetComponent<TweenScale>().Play();
		_SpriteDec.GetComponent<TweenPosition>().ResetToBeginning();
		_SpriteDec.GetComponent<TweenPosition>().Play();
		
		
		_LevelController.GetComponent<LevelController>().StartSpawnEnemy();
	}

	public void addGold()
	{
		int temp = PlayerPrefs.GetInt ("Gold") + 1;
		PlayerPrefs.SetInt ("Gold", temp);
		_LabelGold.text = ""+PlayerPrefs.GetInt("Gold");	
	}
	
	public void addScore()
	{
		_Score += 1;
		_LabelScore.text = ""+_Score;
	}

	public void GameOver()
	{
		// Does nothing unless _IsGameOver was already set by the caller; otherwise it stores the
		// score and loads UIResult 1.8 seconds later.
		if(_IsGameOver)
		{
			Invoke ("GameOver_Step2", 1.8f);
			DataInGame.Instance._Score = _Score;
		}
	}

	public void GameOver_Step2()
	{
		Application.LoadLevel("UIResult");
	}

	public Transform getCurPlayer()
	{
		// Converts the 1-based CurPlayer ID to the array index.
		return _Player[_CurPlayerID-1];
	}
}
