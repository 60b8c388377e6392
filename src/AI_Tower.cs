using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Tower Defence/Tower/AI_Tower")]
public class AI_Tower : MonoBehaviour 
{
	public enum TypeSearchTarget
	{
		Nearest,
		Weakest,
		Strongest
	}

	public enum TypeAttackTower
	{
		Projectile,
		ChainLightning,
		Impacts
	}

	public float distanceAttack = 5;
	public float speedAttack = 1;
	public bool rotateTowerToTarget;
	public float speedRotation = 180;
	public TypeSearchTarget typeSearchTarget;
	public TypeAttackTower typeAttack;
	public Transform[] arrayPointsAttack = new Transform[0];
	public GameObject projectile;
	public List<PropertySkill> componentsImpacts = new List<PropertySkill>();

	GameObject target;
	float lastShotTime = -1;

	float powerBaff;
	float timeEndBaff;

	/// <summary>
	/// The buff percent while a buff lasts, otherwise 0.
	/// </summary>
	float percentBaff
	{
		get { return PauseManager.time < timeEndBaff ? powerBaff : 0; }
	}

	void Awake()
	{
		DefineTypeAttack();
	}

	void Update()
	{
		if(PauseManager.IsPaused)
			return;

		// A target is kept until it dies or leaves the range.
		if(target == null || Vector3.Distance(target.transform.position, transform.position) > distanceAttack)
			target = SearchTarget();

		if(target == null)
			return;

		if(rotateTowerToTarget)
		{
			Vector3 direction = target.transform.position - transform.position;
			direction.y = 0;
			transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(direction), speedRotation * Time.deltaTime);
		}

		// speedAttack is attacks per second; 2 means an attack every 0.5 s.
		if(PauseManager.time > lastShotTime + 1 / speedAttack)
		{
			lastShotTime = PauseManager.time;
			Attack();
		}
	}

	GameObject SearchTarget()
	{
		GameObject bestTarget = null;
		float bestValue = 0;
		foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("enemy"))
		{
			float distance = Vector3.Distance(enemy.transform.position, transform.position);
			if(distance > distanceAttack)
				continue;

			float value = distance;
			if(typeSearchTarget == TypeSearchTarget.Weakest)
				value = enemy.GetComponent<DamageReceiver>().HP;
			else if(typeSearchTarget == TypeSearchTarget.Strongest)
				value = -enemy.GetComponent<DamageReceiver>().HP;

			if(bestTarget == null || value < bestValue)
			{
				bestTarget = enemy;
				bestValue = value;
			}
		}
		return bestTarget;
	}

	/// <summary>
	/// Projectile towers fire one projectile from every attack point, lightning towers one bolt
	/// from the first point; other towers apply their own impacts to the target. A buff raises
	/// each by its percent.
	/// </summary>
	void Attack()
	{
		if(typeAttack == TypeAttackTower.Projectile)
		{
			for(int i = 0; i < arrayPointsAttack.Length; i++)
			{
				GameObject newProjectile = Instantiate(projectile, arrayPointsAttack[i].position, arrayPointsAttack[i].rotation) as GameObject;
				I_Projectile scriptProjectile = newProjectile.GetComponent<I_Projectile>();
				scriptProjectile.SetTarget(target);
				scriptProjectile.ChangeParametrsUp((int)percentBaff);
			}
		}
		else if(typeAttack == TypeAttackTower.ChainLightning)
		{
			GameObject newLightning = Instantiate(projectile, arrayPointsAttack[0].position, arrayPointsAttack[0].rotation) as GameObject;
			ChainLightning scriptLightning = newLightning.GetComponent<ChainLightning>();
			scriptLightning.SetTarget(target);
			scriptLightning.ChangeParametrsUp((int)percentBaff);
		}
		else
		{
			foreach(PropertySkill impact in componentsImpacts)
			{
				impact.ApplyImpacts(target, percentBaff);
			}
		}
	}

	/// <summary>
	/// A projectile carrying I_Projectile makes a projectile tower, any other projectile a chain
	/// lightning tower, and no projectile a tower of its own impacts. componentsImpacts gets the
	/// PropertySkills of what does the damage.
	/// </summary>
	public void DefineTypeAttack()
	{
		if(projectile == null)
		{
			typeAttack = TypeAttackTower.Impacts;
			componentsImpacts = new List<PropertySkill>(DigMetods.GetComponentsPropertySkill(gameObject));
		}
		else
		{
			if(projectile.GetComponent<I_Projectile>())
				typeAttack = TypeAttackTower.Projectile;
			else
				typeAttack = TypeAttackTower.ChainLightning;
			componentsImpacts = new List<PropertySkill>(DigMetods.GetComponentsPropertySkill(projectile));
		}
	}

	/// <summary>
	/// A new buff replaces the current one only if it is at least as strong or the current one has
	/// run out.
	/// </summary>
	public void ApplyBaff(float time, float power)
	{
		if(power >= percentBaff)
		{
			powerBaff = power;
			timeEndBaff = PauseManager.time + time;
		}
	}
}
