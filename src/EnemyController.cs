/*
 * Spawns enemy cars from Resources one at a time: Start shuffles eight car IDs, and after
 * StartSpawnEnemy a repeating call every 20 seconds instantiates the next car until
 * _DifficultyLevel cars are out, then cancels itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyController : MonoBehaviour 
{
	List<int> _CarIDList = new List<int>();
	int _CurIndex;

	public int _DifficultyLevel;

	// Use this for initialization
	void Start () 
	{
		_CarIDList = randomSort (8);
		_CurIndex = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	void FixedUpdate()
	{
	}

	public void StartSpawnEnemy()
	{
		InvokeRepeating ("SpawnEnemy", 1, 20);
	}

	public void SpawnEnemy()
	{
		if (_CurIndex < _DifficultyLevel) 
		{
			GameObject temp;
			int carID = _CarIDList[_CurIndex];
			_CurIndex++;
			
			// IDs 0-3 map to EnemyCar_C1 to C4 and 4-7 to EnemyCar_AC1 to AC4, e.g. ID 5 loads
			// EnemyCar_AC2.
			if(carID < 4)
			{
				temp = Resources.Load("Enemy/EnemyCar_C"+(carID+1)) as GameObject;
			}
			else
			{
				temp = Resources.Load("Enemy/EnemyCar_AC"+(carID-3)) as GameObject;
			}
			Instantiate(temp);
		}
		else
		{
			CancelInvoke("SpawnEnemy");
		}
	}
	
	// 打乱列表里的次序 ：用以干扰赛车出场的先后次序
	List<int> randomSort(int num)
	{
		List<int> originalList = new List<int>();
		for(int i=0;i<num;i++)
		{
			originalList.Add(i);
		}
		
		List<int> temp = new List<int>();
		while (originalList.Count > 0) 
		{
			// Drawing a random index and removing it yields each number exactly once, in random
			// order.
			int index = Random.Range(0, originalList.Count);
			temp.Add(originalList[index]);
			originalList.RemoveAt(index);
		}
		return temp;
	}
	
	List<int> GenerateRandomList(int listLength, int numRange)
	{
		List<int> tempList = new List<int>();
		
		for (int i = 0; i < listLength; i++)
		{
			tempList.Add(Random.Range(0, numRange));
		}
		return tempList;
	}
}
