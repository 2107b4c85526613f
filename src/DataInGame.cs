/*
 * Persistent holder for state passed between scenes, such as the current level, the score carried
 * into a revive or result screen, and ad flags. Awake also builds five colours and caches each
 * level prefab's map ID and target score so other code can read them without loading the prefabs.
 */
using UnityEngine;

public class DataInGame : MonoBehaviour 
{
	//单例模式
	private static DataInGame _Instance;
	public static DataInGame Instance 
	{
		get 
		{
			if (_Instance == null) 
			{
				_Instance = FindObjectOfType (typeof(DataInGame)) as DataInGame;
				if (_Instance == null) 
				{
					GameObject container = new GameObject("_DataInGame");
					DontDestroyOnLoad (container);
					_Instance = container.AddComponent<DataInGame>();
				}
			}
			return _Instance;
		}
	}

	public int _Score;
	public bool _IsAdRequested;
	public bool _IsFirstAdShow;
	public int _CurLevel;
	public bool _IsRevive;
	public bool _IsFirstRevive = true;
	public int _AdShowCount = 4;
	public int _H5ID;
	public int _ShowH5orAdmob;
	
	public Color[] _Color = new Color[5];
	
	[HideInInspector]
	public int[] _LevelMapID = new int[90];
	[HideInInspector]
	public int[] _LevelTargetScore = new int[90];

	public bool _GameWin;

	public bool _DidGameGlobalControllerCreate;

	public int _ColorID;
	public int _ColorTipID;

	// Use this for initialization
	void Awake () 
	{
		_Instance = this;
		DontDestroyOnLoad (_Instance.gameObject);
		
		// Components are written as 0-255 values divided by 255 to give Unity's 0-1 colour range.
		_Color [0] = new Color(191f/255f, 120f/255f, 120f/255f);
		_Color [1] = new Color(156f/255f, 193f/255f, 120f/255f);
		_Color [2] = new Color(126f/255f, 165f/255f, 186f/255f);
		_Color [3] = new Color(193f/255f, 156f/255f, 120f/255f);
		_Color [4] = new Color(143f/255f, 123f/255f, 173f/255f);
		
		// Index i holds level i+1, since prefabs are named LevelController1 to LevelController90;
		// each of the 90 has to be present under Resources/Level.
		for (int i = 0; i < _LevelMapID.Length; i++) 
		{
			GameObject temp = Resources.Load("Level/LevelController"+(i+1)) as GameObject;
			_LevelMapID[i] = (int)(temp.GetComponent<LevelController>()._LevelData._MapID);
			_LevelTargetScore[i] = temp.GetComponent<LevelController>()._LevelData._TargetScore;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
