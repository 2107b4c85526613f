using UnityEngine;

public enum MapID { Map1, Map2, Map3, Map4, Map5 }

[System.Serializable]
public class LevelData
{
	public MapID _MapID;
	public int _TargetScore;
}

/// <summary>
/// Sits on each Level/LevelController prefab beside its EnemyController and holds the level's map and target.
/// </summary>
public class LevelController : MonoBehaviour 
{
	public LevelData _LevelData = new LevelData();

	public void StartSpawnEnemy()
	{
		GetComponent<EnemyController>().StartSpawnEnemy();
	}
}
