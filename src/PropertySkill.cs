/*
 * Applies a bundle of effects to targets: damage, burning, defence lowering, slowing, stunning,
 * tower buffs and pulling. ApplyImpacts can run on Start after timeStartWaint, every 1/speedAttack
 * seconds from Update, or from I_Projectile and I_Spell with a target and a boost percent. With a
 * positive radius it gathers every object carrying the targetTag tag and applies effects by
 * distance, weaker toward the edge. With radius 0 it affects only the set target. Each target
 * reaches DamageReceiver, AI_Enemy and AI_Tower through GetComponent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Tower Defence/Other/Свойство воздействий")]
public class PropertySkill : MonoBehaviour 
{
    public GameObject FxImpacts;
    public bool doOnStart;
    public bool applyEveryTarget;
    public bool createExspolisionInRoot;
	public bool attractionTarget;
	public float speedAttractionTarget = 1;
	public EnumTargetsTag targetTag;
	public float timeStartWaint;
	/// <summary>
	/// Shots per second from Update; 0 disables repeated firing.
	/// </summary>
	public float speedAttack;
	float timeDelayAttack;
	float lastShotTime;

	public float radius = 2;
	/// <summary>
	/// When set, every tagged object is hit at full strength regardless of distance.
	/// </summary>
	public bool isRadiusAllTargets;


	public float damage = 10;
	public TypeElement typeElement;
	public bool isDamageInPercent;
	public bool isUseVibrate;

	public float timeDoSlow = 5;
	public float slowPower = 50;

    public float  timeDoStun = 5;
    public float percentUseStun = 45;

	public float timeDoBaff = 5;
	public float powerBAff = 100;

	public float timeLowProtect = 5;
	public float powerLowProtect = 50;
	/// <summary>
	/// The three chance values are truncated to int and passed to DigMetods.RandomUse, which gates
	/// burning, lowering and stun.
	/// </summary>
	public float percentUseLowProtect = 0;

	public float timeBurning = 5;
	public float damageBurning = 1;
	public float percentUseBurning = 0;

	public GameObject target;
	
	
	
	IEnumerator Start () 
	{
		if(speedAttack > 0)
			timeDelayAttack = 1 / speedAttack;
		// Clearing target in area mode enables distance falloff in ApplyImpacts, which applies
		// only while target is null.
		if(radius > 0)
			target = null;
		//стартоваая задержка
		yield return new WaitForSeconds(timeStartWaint);
		//сработка при старте
		if (doOnStart)
			ApplyImpacts ();
	}
	
	void Update () 
	{
		// Periodic firing is not held back by timeStartWaint; it only waits for PauseManager time
		// to pass lastShotTime plus the delay.
		if (speedAttack > 0 && PauseManager.time > lastShotTime + timeDelayAttack) 
		{
			lastShotTime = PauseManager.time;
			ApplyImpacts ();
		}

		if (attractionTarget) 
		{
			Collider[] cols = Physics.OverlapSphere (transform.position, radius);
			foreach (Collider col in cols) 
			{
				float percentManipulate = 1; //процент воздействий, зависит от расстояния

				// Pull strength falls linearly to the edge: with radius 4, an object at distance 1
				// moves at 0.75 of speedAttractionTarget.
				if(!applyEveryTarget)
					percentManipulate = DigMetods.Upend(Vector3.Distance(col.transform.position, transform.position) / radius, 1);

				if(col.tag.ToString() == targetTag.ToString())
				{
					Vector3 direction = gameObject.transform.position - col.transform.root.position;
					
					col.transform.root.position +=  direction.normalized * speedAttractionTarget * Time.deltaTime * percentManipulate; 
				}
			}
		}
	}

	void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position, "Impacts_Gizmo.png", false);
	}

    //метод применения воздействий
    public void ApplyImpacts(GameObject targetObject = null, float percentUpParametrs = 0)
    {
		if(isUseVibrate)
			Handheld.Vibrate();

		// A target passed in stays stored, so later calls without one reuse it and skip the
		// falloff.
		if(targetObject != null)//если цель установлена извне - назначить
			target = targetObject;

		float radiusModify = radius;
		float damageModify = damage;

        float timeDoSlowModify = timeDoSlow;
        float slowPowerModify = slowPower;

        float timeDoStunModify = timeDoStun;
        float percentUseStunModify = percentUseStun;

		float timeDoBaffModify = timeDoBaff;
		float powerBAffModify = powerBAff;

		float timeLowProtectModify = timeLowProtect;
		float powerLowProtectModify = powerLowProtect;
		float percentUseLowProtectModify = percentUseLowProtect;

		float timeBurningModify = timeBurning;
		float damageBurningModify = damageBurning;


		
        // A boost multiplies everything by 1 + percent/100, so 20 turns damage 10 into 12. Slow,
        // buff and lowering powers are clamped to 100; percentUseBurning is left unscaled.
        if (percentUpParametrs > 0)
		{
			radiusModify = radius * (percentUpParametrs / 100f + 1);
			damageModify = damage * (percentUpParametrs / 100f + 1);

            timeDoSlowModify = timeDoSlow * (percentUpParametrs / 100f + 1);
            slowPowerModify = slowPower * (percentUpParametrs / 100f + 1);
			slowPowerModify = Mathf.Clamp(slowPowerModify, 0, 100);

            timeDoStunModify = timeDoStun * (percentUpParametrs / 100f + 1);
            percentUseStunModify = percentUseStun * (percentUpParametrs / 100f + 1);

			timeDoBaffModify = timeDoBaff * (percentUpParametrs / 100f + 1);
			powerBAffModify = powerBAff * (percentUpParametrs / 100f + 1);
			powerBAffModify = Mathf.Clamp(powerBAffModify, 0, 100);

			timeLowProtectModify = timeLowProtect * (percentUpParametrs / 100f + 1);
			powerLowProtectModify = powerLowProtect * (percentUpParametrs / 100f + 1);
			powerLowProtectModify = Mathf.Clamp(powerLowProtectModify, 0, 100);
			percentUseLowProtectModify = percentUseLowProtect * (percentUpParametrs / 100f + 1);

			timeBurningModify = timeBurning * (percentUpParametrs / 100f + 1);
			damageBurningModify = damageBurning * (percentUpParametrs / 100f + 1);
		}

		// With radius 0 and no target the list stays empty, and only the central effect below can
		// spawn.
		List<GameObject> listTarget = new List<GameObject>();
		if(radiusModify > 0)
			listTarget.AddRange(GameObject.FindGameObjectsWithTag(targetTag.ToString()));
		else
		if(target != null)
			listTarget = new List<GameObject>(1){target};

		float percentTarget = 1;//процент воздействия

		foreach (GameObject curTarget in listTarget) {
			if( Vector3.Distance(curTarget.transform.position, transform.position) <= radiusModify || radiusModify == 0 || isRadiusAllTargets)
			{
				// Falloff is 1 - distance/radius: with radius 2, a target at 0.5 takes 0.75 of
				// damage, slow power, durations and the lowering power.
				if(!applyEveryTarget && target == null && !isRadiusAllTargets)
					percentTarget = DigMetods.Upend(Vector3.Distance(curTarget.transform.position, transform.position) / radiusModify, 1);

				DamageReceiver damageReceiver = curTarget.GetComponent<DamageReceiver>();
				AI_Enemy monsterAI = curTarget.GetComponent<AI_Enemy>();
				AI_Tower towerAI = curTarget.GetComponent<AI_Tower>();

				float targetDamage;
				
				targetDamage = (damageModify * percentTarget);

				// In percent mode the value is turned into an amount through PercentToNumber
				// against the target's startHP.
				if (isDamageInPercent && damageReceiver)
					damageReceiver.ApplyDamage(targetDamage.PercentToNumber(damageReceiver.startHP), typeElement);
				else
				if (damageReceiver)
					damageReceiver.ApplyDamage(targetDamage, 
					                           typeElement);

				targetDamage = (damageBurningModify * percentTarget);
				bool isUseBurning = timeBurningModify > 0 && damageReceiver && DigMetods.RandomUse((int)percentUseBurning);
		
				if (isDamageInPercent && isUseBurning)
				{
					damageReceiver.ApplyBurning(timeBurningModify, targetDamage.PercentToNumber(damageReceiver.startHP));
				}
				else
				if (isUseBurning)
				{
						damageReceiver.ApplyBurning(timeBurningModify, targetDamage);
				}

				if(timeLowProtectModify > 0 && damageReceiver && DigMetods.RandomUse((int)percentUseLowProtectModify))
				{
					damageReceiver.ApplyLoweringProtection(timeLowProtectModify * percentTarget, powerLowProtectModify * percentTarget);
				}

				// Slow has no chance roll; any positive duration applies it to every monster hit.
				if( monsterAI && timeDoSlowModify > 0)
					monsterAI.ApplySlowMowe(timeDoSlowModify * percentTarget, 
					                        slowPowerModify * percentTarget);
				
				if ( monsterAI && timeDoStunModify > 0 && DigMetods.RandomUse((int)percentUseStunModify))
				    monsterAI.ApplyStun(timeDoStunModify * percentTarget);

				if (towerAI && timeDoBaffModify > 0)
					towerAI.ApplyBaff(timeDoBaffModify * percentTarget, 
					                  powerBAffModify * percentTarget);
		
				// applyEveryTarget spawns the effect on each target; otherwise one effect is
				// spawned at this object after the loop.
				if (applyEveryTarget && FxImpacts) 
				{
					if(createExspolisionInRoot)
						Instantiate(FxImpacts, curTarget.transform.root.position, curTarget.transform.root.rotation);
					else
						Instantiate(FxImpacts, curTarget.transform.position, curTarget.transform.rotation);
				}
			}
		}

		if (!applyEveryTarget && FxImpacts)
			Instantiate(FxImpacts, transform.position, transform.rotation); 

			
	}

}
