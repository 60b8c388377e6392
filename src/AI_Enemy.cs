using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Tower Defence/Monster/AI_Enemy")]
public class AI_Enemy : MonoBehaviour 
{
	public float speedMove = 1;
	public float damage = 1;
	public float speedAttack = 1;

	public static List<AI_Enemy> listEnemyInScene = new List<AI_Enemy>();
	public static event System.Action EnemyKilled;

	Transform body;
	Vector3[] patch;
	int indexPoint;
	float lastAttackTime = -1;

	float slowPower;
	float timeEndSlow;
	float timeEndStun;

	void Awake()
	{
		GetComponent<DamageReceiver>().E_Death += OnDeath;
	}

	void OnEnable()
	{
		listEnemyInScene.Add(this);
	}

	void OnDisable()
	{
		listEnemyInScene.Remove(this);
	}

	/// <summary>
	/// The monster walks its parent, the object DamageReceiver destroys on death, along the route
	/// whose point is nearest to where it was spawned.
	/// </summary>
	void Start()
	{
		body = transform.parent;
		patch = MarshrutMaster.GetBestPatch(body.position, out indexPoint);
	}

	void Update()
	{
		if(PauseManager.IsPaused || PauseManager.time < timeEndStun)
			return;

		if(indexPoint < patch.Length)
		{
			if(body.position == patch[indexPoint])
			{
				indexPoint++;
				return;
			}
			// A slow of 50 percent halves the speed, 100 stops the monster.
			float speed = speedMove;
			if(PauseManager.time < timeEndSlow)
				speed = speedMove * DigMetods.Upend(slowPower, 100) / 100f;

			body.LookAt(patch[indexPoint]);
			body.position = Vector3.MoveTowards(body.position, patch[indexPoint], speed * Time.deltaTime);
		}
		// At the end of the route the base is hit speedAttack times per second.
		else if(PauseManager.time > lastAttackTime + 1 / speedAttack)
		{
			lastAttackTime = PauseManager.time;
			DefenderObject.ApplyDamage(damage);
		}
	}

	void OnDeath()
	{
		if(EnemyKilled != null)
			EnemyKilled();
	}

	/// <summary>
	/// A new slow replaces the current one only if it is at least as strong or the current one
	/// has run out.
	/// </summary>
	public void ApplySlowMowe(float time, float power)
	{
		if(power >= slowPower || PauseManager.time >= timeEndSlow)
		{
			slowPower = power;
			timeEndSlow = PauseManager.time + time;
		}
	}

	public void ApplyStun(float time)
	{
		if(PauseManager.time + time > timeEndStun)
			timeEndStun = PauseManager.time + time;
	}
}
