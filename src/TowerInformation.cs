/*
 * Holds the editable settings of one tower type, derives a power rating and cost from them, and
 * copies them onto the components of its prefab. synchronizationSettings finds the prefab's
 * AI_Tower, its projectile and its impact skills once. It then pushes only differing values to
 * them, splitting damage among attack points or skills. The cached lookup is discarded through
 * ResetComponents whenever a sync runs more than two seconds after the last reset, so changes to
 * the prefab are picked up without an explicit call.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TowerInformation 
{
	public string name = "defaut name";
	public Texture2D photo;
	public string description = "defaut description tower";
	public float distanceAttack = 1;
	public float speedAttack = 1;

	public int _cost = 0;
	/// <summary>
	/// With automatic costing on (the default), the cost is power / 5 truncated, so power 555.5
	/// gives 111. The setter always stores into _cost, which is returned only when automatic
	/// costing is off.
	/// </summary>
	public int cost
	{
		get 
		{
			if(isAvtoCalculateCost)
			{				
				return (int)(power/5); 
			}
			return _cost; 
		}
		set{_cost = value;}
	}
	
	public float distanceAttackCoefficient
	{
		get { return StaticBaseInformation.CalculateCoefficient(distanceAttack,5f,10f,0.1f); }
	}

	public float damage = 10;

	/// <summary>
	/// Percent-based damage is scaled against a much narrower range than flat damage.
	/// </summary>
	public float damageCoefficient
	{
		get 
		{ 
			if(isDamageInPercent)
			{
				return StaticBaseInformation.CalculateCoefficient(damage*speedAttack,15f,31f,0.1f);
			}
			else
			{
				return StaticBaseInformation.CalculateCoefficient(damage*speedAttack,3.2f,600f,0.1f);
			}
		}
	}
	
	public bool isRotation;
	public float speedRotation; 
	
	public AI_Tower.TypeSearchTarget typeSearchTarget;
	
	public AI_Tower.TypeAttackTower typeAttackTower;
	
	public bool isParabolicProjectile = false;
	public float speedMoveProjectile;
	
	public TypeElement element;
	
	public float timeDoSlow = 5;
	public float slowPower = 50;
	public float timeDoStun = 5;
	public float timeDoBaff = 5;

	public float powerBAff = 100;
	public float timeLowProtect = 5;
	public float powerLowProtect = 50;
	
	public float timeBurning = 5;
	public float damageBurning = 1;
	
	public float radiusImpactDo;	
	public float radiusImpactDoCoefficient
	{
		get { return StaticBaseInformation.CalculateCoefficient(radiusImpactDo,2.5f,8f,0.1f); }
		set 
		{ 
		
		}
	}

	public float percentUseStun = 0;
	public float percentUseLowProtect = 0;
	public float percentUseBurning = 0;

	/// <summary>
	/// Sums a base damage term and five effect terms, each multiplied by the impact radius (at
	/// least 1) and by attack distance, the damage term through a clamped factor. With the defaults
	/// (damage 10, speed 1, distance 1, radius 0), the damage term is 2.4*10*2 = 48, buff 100*1*5 =
	/// 500 and slow 3*5*0.5 = 7.5. Burning, stun and lowered protection add 0 because their use
	/// percentages are 0, for a total of 555.5.
	/// </summary>
	public float power { 
		get{
			float tmpV = 0.75f;
			float tmpRadiusImpactDo = 1;
			if(radiusImpactDo > 1)
			{
				 tmpRadiusImpactDo = radiusImpactDo;
			}

			float unformalizatePower = 0;
					
			// The factor 0.13 * distanceAttack never drops below 1, so it only grows past a
			// distance of about 7.7; a distance of 10 gives 1.3.
			unformalizatePower +=(2.4f*damage*2*speedAttack*tmpRadiusImpactDo*Mathf.Clamp(distanceAttack*0.13f,1,float.PositiveInfinity));
			if(isDamageInPercent)
			{
				// Percent damage is weighted 8.5 times, applied to the damage term only, before
				// the effect terms are added.
				unformalizatePower *=8.5f;
			}
			unformalizatePower +=(100*(powerBAff/100)*timeDoBaff*tmpRadiusImpactDo*distanceAttack);
			unformalizatePower +=(damageBurning*timeBurning*tmpV*tmpRadiusImpactDo*distanceAttack*(percentUseBurning/100));
			unformalizatePower +=(35*(percentUseStun/100)*timeDoStun*tmpRadiusImpactDo*distanceAttack);
			unformalizatePower +=(3*timeDoSlow*tmpRadiusImpactDo*distanceAttack*(slowPower/100));
			unformalizatePower +=(70*timeLowProtect*tmpRadiusImpactDo*distanceAttack*(powerLowProtect/100)*(percentUseLowProtect/100));

			return unformalizatePower;
		}
		set{
			
		}
	}
	
	public GameObject prefabTower;
	public GameObject temporaryPrefab;
	[System.NonSerialized]
	public bool showFoldout = false;
	[System.NonSerialized]
	public bool showFoldoutImpact = false;
	
	public List<PropertySkill> scriptsPropertySkill = new List<PropertySkill>();
	
	private bool identificationOfComponents = false;
	
	private AI_Tower script_Tower;
	private I_Projectile scriptProjectile;
	
	private AI_Tower GetAiTower()
	{
		// Walks every object returned for the prefab's hierarchy and returns the first AI_Tower
		// found; if none is found, a newly constructed AI_Tower is returned instead of null.
		foreach(GameObject currentObejct in DigMetods.GetAllObjectInChildrens(prefabTower))
		{
			if(currentObejct.GetComponent<AI_Tower>())
			{
				return currentObejct.GetComponent<AI_Tower>();
			}
		}
		return new AI_Tower();
	}
	
	public void synchronizationSettings()
	{
		// && binds tighter than ||, so this resets when there is no prefab or when more than 2
		// seconds have passed since the last reset. A resetting call returns without syncing, and
		// the next call looks the components up again. With the starting value -1, the first call
		// after Time.time passes 1 resets.
		if(prefabTower == null || Time.time > lastTimeUpdateComponents + 2 && prefabTower)
		{
			ResetComponents();
			return;
		}
		if(identificationOfComponents == false)
		{
			IdentificationOfComponents();
		}
		
		if(script_Tower!=null)
		{
			if(distanceAttack != script_Tower.distanceAttack) {script_Tower.distanceAttack = distanceAttack;}
			if(speedAttack != script_Tower.speedAttack) {script_Tower.speedAttack = speedAttack;}
			if(isRotation != script_Tower.rotateTowerToTarget) {script_Tower.rotateTowerToTarget = isRotation;}
			if(typeSearchTarget != script_Tower.typeSearchTarget) {script_Tower.typeSearchTarget = typeSearchTarget;}
			if(speedRotation != script_Tower.speedRotation) {script_Tower.speedRotation = speedRotation;}
		}
		if(scriptProjectile!=null)
		{
			if(scriptProjectile.speedMove!=speedMoveProjectile){ scriptProjectile.speedMove = speedMoveProjectile;}			
			if(scriptProjectile.isParabolicMovement!=isParabolicProjectile){ scriptProjectile.isParabolicMovement = isParabolicProjectile;}
		}
		if(scriptsPropertySkill.Count>0)
		{
			foreach(PropertySkill currentPropertySkill in scriptsPropertySkill)
			{
				if(currentPropertySkill.radius != radiusImpactDo)
				{
					currentPropertySkill.radius = radiusImpactDo; 
				}
				if(currentPropertySkill.typeElement != element)
				{
					currentPropertySkill.typeElement = element; 
				}				
				// For a projectile tower with attack points, each skill gets damage divided by the
				// number of points, so 10 over 4 points gives 2.5. Otherwise, damage is split
				// evenly over the skills.
				if(scriptProjectile!=null && script_Tower !=null &&script_Tower.arrayPointsAttack.Length>0)
				{
					if(damage != currentPropertySkill.damage / script_Tower.arrayPointsAttack.Length)
					{
						currentPropertySkill.damage = damage / script_Tower.arrayPointsAttack.Length;
					}
				}
				else
				{
					if(damage != currentPropertySkill.damage / scriptsPropertySkill.Count)
					{
						currentPropertySkill.damage = damage / scriptsPropertySkill.Count;
					}
				}				
				if(currentPropertySkill.timeDoSlow != timeDoSlow)
				{
					currentPropertySkill.timeDoSlow = timeDoSlow;
				}
				if(currentPropertySkill.timeDoStun != timeDoStun)
				{
					currentPropertySkill.timeDoStun = timeDoStun;
				}
				if(currentPropertySkill.percentUseStun != percentUseStun)
				{
					currentPropertySkill.percentUseStun = percentUseStun;
				}
				if(currentPropertySkill.timeDoBaff != timeDoBaff)
				{
					currentPropertySkill.timeDoBaff = timeDoBaff;
				}
				if(currentPropertySkill.powerBAff != powerBAff)
				{
					currentPropertySkill.powerBAff = powerBAff;
				}
				if(currentPropertySkill.timeLowProtect != timeLowProtect)
				{
					currentPropertySkill.timeLowProtect = timeLowProtect;
				}
				if(currentPropertySkill.powerLowProtect != powerLowProtect)
				{
					currentPropertySkill.powerLowProtect = powerLowProtect;
				}
				if(currentPropertySkill.percentUseLowProtect != percentUseLowProtect)
				{
					currentPropertySkill.percentUseLowProtect = percentUseLowProtect;
				}
				if(currentPropertySkill.timeBurning != timeBurning)
				{
					currentPropertySkill.timeBurning = timeBurning;
				}
				if(currentPropertySkill.damageBurning != damageBurning)
				{
					currentPropertySkill.damageBurning = damageBurning;
				}				
				if(currentPropertySkill.percentUseBurning != percentUseBurning)
				{
					currentPropertySkill.percentUseBurning = percentUseBurning;
				}
				if(currentPropertySkill.isDamageInPercent != isDamageInPercent)
				{
					currentPropertySkill.isDamageInPercent = isDamageInPercent;
				}
			}
		}
	}
	
	private void IdentificationOfComponents()
	{				
		identificationOfComponents = true;
		
		// AI_Tower works out its attack type first, because the projectile lookup below depends on
		// it.
		script_Tower = GetAiTower();
		
		if(script_Tower == null) 
		{
			return;	
		}
		script_Tower.DefineTypeAttack();
		typeAttackTower = script_Tower.typeAttack;
		// This takes the tower's own list object, not a copy. ResetComponents later replaces the
		// reference with a new list instead of clearing the shared one.
		scriptsPropertySkill = script_Tower.componentsImpacts;
		
		if(typeAttackTower == AI_Tower.TypeAttackTower.Projectile)
		{	
			scriptProjectile	= script_Tower.projectile.GetComponent<I_Projectile>();
		}
	}
	public void ResetComponents()
	{
		lastTimeUpdateComponents = Time.time;
		identificationOfComponents = false;
		
		script_Tower = null;
		
		scriptProjectile = null;
		
		scriptsPropertySkill = new List<PropertySkill>();
	}

	public bool isDamageInPercent;

	/// <summary>
	/// Time of the last ResetComponents call; -1 until the first one.
	/// </summary>
	private float lastTimeUpdateComponents = -1;
	public TypeGroundeForBuild typeGroundeForBuild;

	public bool isAvtoCalculateCost = true;
}
