/*
 * Spawns monsters wave by wave at this object's position. BeginSpawnMonster sets isSpawning and
 * marks the DefenderObject game as started. Update then calls SpawnMonster whenever timeDelaySpawn
 * has passed since the last spawn. SpawnMonster steps through the current wave's monster indices,
 * instantiates each prefab from StaticBaseInformation, passes it to Complexity.IncreaseShowing and
 * sets the next delay. At a wave's end it advances indexNowWave and stops spawning. WaintNextWave
 * only recomputes speedSpawn, so isSpawning must be set true again for the next wave to begin.
 */
using UnityEngine;

[AddComponentMenu("Tower Defence/Building/Spawn")]
public class SpawnSystem : MonoBehaviour 
{
	#region variables startWaitNextWave
	[System.NonSerialized]
	public bool isSpawning;
	public float timeDelayNextWave;
	[System.NonSerialized]
	public int indexNowWave;
	[System.NonSerialized]
	public int indexNextMonsterSpawn;	
	
	public int restrictionOnHealth = 5000;//верхняя граница здоровья монстров

	[Range(0, 2)]
	public float speedSpawn = 1;
	public float minSpeedSpawn = 0.2f;
	public float maxSpeedSpawn = 1;

	public bool delayTime = true;
	public float timeDelaySpawn = 2;

	[Range(0, 4)]
	public float coeffComplexity = 0.008f;
	public float difficult = 1; // сложность этого спавна
	
	float timeLastSpawn = -100;

	/// <summary>
	/// Averages the fraction of waves passed over all spawners; with none in the scene the result
	/// is 0/0, which is NaN.
	/// </summary>
	public static float progressAttack
	{
		get
		{
			SpawnSystem[] list = FindObjectsOfType<SpawnSystem>();
			float result = 0;
			foreach (SpawnSystem spawn in list) 
			{
				result += (float)spawn.indexNowWave / (float)spawn.waves.Length;
			}
			return result / list.Length;
		}
	}

	public float coeffProgress
	{
		get
		{
			// Two waves done out of five gives 0.4.
			return (float)indexNowWave / (float)waves.Length;
		}
	}

	#endregion
	
	public WaveMonsters[] waves = new WaveMonsters[1];

	public AudioClip soundSpawnMonster;
	
	void Awake()
	{
	}
	
	void Start()
	{
		foreach (WaveMonsters wave in waves) 
		{
			wave.Formation ();
		}

		// Spawn speed falls from max toward min as waves pass: with max 1, min 0.2 and progress
		// 0.4, it is 1 - 0.8*0.4 = 0.68, about 1.47 s between spawns.
		speedSpawn =  maxSpeedSpawn - (maxSpeedSpawn - minSpeedSpawn) * coeffProgress;
	}

	float valueDelayTime
	{
		get
		{
			return 1f/speedSpawn;
		}
	}

	void Update () 
	{
		// timeLastSpawn starts at -100, so the first spawn happens as soon as spawning begins.
		if (isSpawning && PauseManager.time > timeDelaySpawn + timeLastSpawn) 
		{
			SpawnMonster();
		}
	}

	void SpawnMonster()
	{
		// The end of a wave is detected on the call after its last monster, so that call spawns
		// nothing.
		if (indexNextMonsterSpawn == waves [indexNowWave].waveMonster.Length) 
		{
			indexNowWave++;
			isSpawning = false;
			indexNextMonsterSpawn = 0;

			// After the final wave indexNowWave equals waves.Length, so coeffProgress reaches 1
			// and no further wave is scheduled.
			if (indexNowWave == waves.Length) 
			{
				isSpawning = false;
				return;
			}

			Invoke("WaintNextWave", timeDelayNextWave);
			return;
		}

		int nowMonster = waves[indexNowWave].waveMonster [indexNextMonsterSpawn];

		// First sightings are queued for the new-content message and saved to Profile.
		if(Profile.TestOpenContentMonster(nowMonster) == false)
		{
			NewContentMessage.i.AddContentForShow(EnumTypeContent.monster, nowMonster);
			Profile.SetNewOpenContentMonster(nowMonster);
		}

		AudioData.PlayAudio(soundSpawnMonster, transform.position);
		GameObject monster = Instantiate (StaticBaseInformation.i.monsters [nowMonster].prefabMonster, 
		                                  transform.position, transform.rotation) as GameObject;

		Complexity.IncreaseShowing(ref monster, difficult, speedSpawn, nowMonster, coeffComplexity, restrictionOnHealth);

		if (delayTime) 
		{
			timeDelaySpawn = valueDelayTime;
		}
		else
		{
			// Without delayTime, the gap scales with monster power and shrinks with resources and
			// difficulty: power 40, 10 resources and difficult 1 give 40/10/2 = 2 s.
			timeDelaySpawn = StaticBaseInformation.i.monsters[nowMonster].power / DefenderObject.i.resourceInScene / (difficult * 2f);
		}

		timeLastSpawn = PauseManager.time;
		indexNextMonsterSpawn++;
	}

	void WaintNextWave()
	{
		speedSpawn =  maxSpeedSpawn - (maxSpeedSpawn - minSpeedSpawn) * coeffProgress;
	}

	public void BeginSpawnMonster()
	{
		isSpawning = true;
		DefenderObject.i.isGameStarted = true;
	}

	void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position, "portal_Gizmo.psd", false);
	}
	
}
