/*
 * Stores the editable settings of one spell type and mirrors them onto the PropertySkill
 * components and TimeDestructor of its prefab. synchronizationSettings is the entry point. It
 * skips non-standard spells and clears the cache when no prefab is set. Otherwise it finds the
 * components once and then copies each differing value across. ResetComponents forgets the found
 * components so the next sync looks them up again.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SpellInformation 
{
	/// <summary>
	/// When true, synchronizationSettings returns at once and leaves the prefab untouched.
	/// </summary>
	public bool is_not_standartSpell = false;
	public string name = "defaut name";
	public Texture2D photo;
	public string description = "defaut description tower";
	public int cost;
	  
	public float damage = 10;
	public bool DoInStart;
	public TypeScaleUsingSkill typeUse;
	public float damageCoefficient
	{
		get 
		{ 
			return StaticBaseInformation.CalculateCoefficient(damage,50f,100f,0.1f);
		}
	}

	public bool useImpactsForEveryTarget;
	public float speedAttack;

	public bool useDoImpactsOnStart;
	public bool createFxImpactInRoot = false;
	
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
	/// <summary>
	/// Radius measured against a fixed maximum of 5: a radius of 2.5 gives 0.5, and values above 5
	/// give more than 1 because nothing clamps the result. The setter ignores its value.
	/// </summary>
	public float radiusImpactDoCoefficient
	{
		get 
		{
			float tmpMaxRadiusImpactDo = 5f;
			return radiusImpactDo/tmpMaxRadiusImpactDo; 
		}
		set 
		{ 
		
		}
	}

	public float percentUseStun;	
	public float percentUseLowProtect;
	public float percentUseBurning;

	public float power;

	public GameObject prefabSpell;
	public GameObject temporaryPrefab;
	/// <summary>
	/// Editor foldout state, excluded from serialization so it is not saved with the rest of the
	/// data.
	/// </summary>
	[System.NonSerialized]
	public bool showFoldout = false;
	[System.NonSerialized]
	public bool showFoldoutImpact = false;
	
	/// <summary>
	/// Cache of the skill components found on the prefab; IdentificationOfComponents fills it and
	/// ResetComponents empties it.
	/// </summary>
	private List<PropertySkill> scriptsPropertySkill = new List<PropertySkill>();
	public float lifeTime;
	
	private bool identificationOfComponents = false;

	private TimeDestructor componentTD;
	
	public void synchronizationSettings()
	{
		if(is_not_standartSpell) return;
		if(prefabSpell == null)
		{
			ResetComponents();
			return;
		}
		if(identificationOfComponents == false)
		{
			IdentificationOfComponents();
		}
				
		// Uses Unity's object-to-bool conversion, so a missing or destroyed TimeDestructor is
		// skipped; otherwise lifeTime becomes its delay.
		if(componentTD && componentTD.timeDeley != lifeTime){ componentTD.timeDeley = lifeTime;}
		
		// Every cached skill receives the same full damage and effect settings; the damage is not
		// divided among skills as it is for towers.
		if(scriptsPropertySkill.Count>0)
		{
			foreach(PropertySkill currentPropertySkill in scriptsPropertySkill)
			{
				if(currentPropertySkill.damage != damage) {currentPropertySkill.damage = damage; }
				if(currentPropertySkill.doOnStart != DoInStart) {currentPropertySkill.doOnStart = DoInStart; }
				if(currentPropertySkill.speedAttack != speedAttack) {currentPropertySkill.speedAttack = speedAttack; }
				if(currentPropertySkill.applyEveryTarget != useImpactsForEveryTarget) {currentPropertySkill.applyEveryTarget  = useImpactsForEveryTarget; }
				if(currentPropertySkill.radius != radiusImpactDo)
				{
					currentPropertySkill.radius = radiusImpactDo; 
				}
				if(currentPropertySkill.typeElement != element)
				{
					currentPropertySkill.typeElement = element; 
				}

				if(currentPropertySkill.timeDoSlow != timeDoSlow)
				{
					currentPropertySkill.timeDoSlow = timeDoSlow;
				}
				if(currentPropertySkill.slowPower != slowPower)
				{
					currentPropertySkill.slowPower = slowPower;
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
			}
		}
	}
	/// <summary>
	/// The flag is set before searching, so even when nothing is found the lookup is not repeated
	/// until ResetComponents runs. Clearing the list first keeps earlier results from piling up.
	/// </summary>
	void IdentificationOfComponents()
	{				
		identificationOfComponents = true;
		scriptsPropertySkill.Clear();
		scriptsPropertySkill.AddRange(DigMetods.GetComponentsPropertySkill(prefabSpell.gameObject));
		componentTD = prefabSpell.GetComponent<TimeDestructor>();
	}
	/// <summary>
	/// Called whenever prefabSpell is missing; it can also be called from outside to force the
	/// components to be found again after the prefab changes.
	/// </summary>
	public void ResetComponents()
	{				
		identificationOfComponents = false;
		scriptsPropertySkill = new List<PropertySkill>();
		componentTD = null;
	}
}
