/*
 * Persistent wrapper around PlayerPrefs for saved progress: on first run it seeds default
 * settings, gold, car unlocks and per-level best scores, and afterwards offers best-score reads
 * and writes keyed by level number.
 */
using UnityEngine;

public class DataGame : MonoBehaviour 
{
	//单例模式
	private static DataGame _Instance;
	public static DataGame Instance 
	{
		get 
		{
			if (_Instance == null) 
			{
				_Instance = FindObjectOfType (typeof(DataGame)) as DataGame;
				if (_Instance == null) 
				{
					GameObject container = new GameObject("_DataGame");
					DontDestroyOnLoad (container);
					_Instance = container.AddComponent<DataGame>();
				}
			}
			return _Instance;
		}
	}

	int _IsInitialized;
	
	// Use this for initialization
	void Awake () 
	{
		_Instance = this;
		DontDestroyOnLoad (_Instance.gameObject);
		
		_IsInitialized = PlayerPrefs.GetInt ("IsInitialized");
		// GetInt returns 0 for a missing key, so a fresh install reads 0 here and InitData runs
		// once, setting the flag to 1.
		if (_IsInitialized == 0) 
		{
			InitData ();
		}
	}
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	void InitData()
	{
		PlayerPrefs.SetInt ("IsInitialized", 1);
		PlayerPrefs.SetInt ("IsMusicOn", 1);
		PlayerPrefs.SetInt ("CurPlayer", 1);
		PlayerPrefs.SetInt ("MaxLevel", 1);
		PlayerPrefs.SetInt ("Gold", 0);
		for (int i = 0; i < 10; i++) 
		{
			PlayerPrefs.SetInt ("PlayerUnlock"+(i+1), 0);
		}
		for (int i = 0; i < 90; i++) 
		{
			PlayerPrefs.SetInt ("BestScore"+(i+1), 0);
		}
		//初始赠送第一辆车
		PlayerPrefs.SetInt ("PlayerUnlock1", 1);
		PlayerPrefs.SetInt ("ShowAd", 1);
	}

	/// <summary>
	/// Overwrites the stored score unconditionally; comparing against LoadBestScore is up to the
	/// caller.
	/// </summary>
	public void SaveBestScore(int value, int level)
	{
		PlayerPrefs.SetInt ("BestScore"+level, value);
	}
	
	/// <summary>
	/// A level with nothing saved reads as 0.
	/// </summary>
	public int LoadBestScore(int level)
	{
		return PlayerPrefs.GetInt ("BestScore"+level);
	}
}
