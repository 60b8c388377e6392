/*
 * Holds the editable stats of one monster type and copies them into components found on its
 * prefab. Coefficient properties scale raw stats through StaticBaseInformation. The power property
 * combines hit points, defence, damage, attack speed and move speed into one rating, and
 * CalculateHpByPower inverts it. Synchronization looks up the prefab's AI_Enemy and DamageReceiver
 * once and caches them, then on each call pushes changed values across. ResetComponents clears
 * that cache so the next call searches again.
 */
using UnityEngine;
using System;

[Serializable]
public class MonsterInformation
{
	public string name = "defaut name";
	public Texture photo;
	public string baseDescription = "base description ";
	
	public float speedMove = 1;
	public float hp = 100;
	public float defence = 0;
	/// <summary>
	/// Turns the defence percentage into a multiplier: defence 50 gives 1.5, and the default 0
	/// gives 1.
	/// </summary>
	private float coeffDefence
	{
		get	{ return (1+defence/100); }
	}
	
	public float damage = 1;
	public float speedAttack = 1;

	public float speedMoveCoefficient
	{
		get { return StaticBaseInformation.CalculateCoefficient(speedMove,0.6f,1.3f,0.1f); }
		// This setter, like those of the next two coefficients, discards its value, so assignments
		// have no effect.
		set 
		{ 
			
		}
	}
	public float hpCoefficient
	{
		get { return StaticBaseInformation.CalculateCoefficient(hp,70f,1600f,0.1f); }
		set 
		{ 
			
		}
	}
	public float defenceCoefficient
	{
		get { return StaticBaseInformation.CalculateCoefficient(defence,0f,100f,0.1f); }
		set 
		{ 
			
		}
	}
	public float AttackCoefficient
	{
		get { return StaticBaseInformation.CalculateCoefficient(damage*speedAttack,2f,30f,0.1f); }
	}
	
	/// <summary>
	/// With the defaults (hp 100, defence 0, damage 1, attack speed 1, move speed 1) this gives 100
	/// * 1 * 1 * 0.1 * 1 * 3 = 30. The setter does not change hp; it solves the same formula for
	/// hit points and writes the result straight to the cached DamageReceiver.
	/// </summary>
	public float power {
		get{
			float tmpDamage = damage*speedAttack;
			return hp*coeffDefence*tmpDamage*0.1f*speedMove*3f; 
		}
		set	{
			float tmpDamage = damage*speedAttack;
			double NHp = value/coeffDefence/tmpDamage/0.1f/speedMove/3f;
			script_Damage_Recerved.HP = (float)NHp;
		}
	}
	/// <summary>
	/// Inverse of power for the current non-hp stats: with the defaults, 30 maps back to 100. A
	/// zero damage, attack speed or move speed divides by zero, which in float arithmetic yields
	/// infinity or NaN.
	/// </summary>
	public float CalculateHpByPower(float _power)
	{
		float tmpDamage = damage*speedAttack;
		double NHp = _power/coeffDefence/tmpDamage/0.1f/speedMove/3f;
		return (float)NHp;
	}
	
	public TypeElement element;
	
	/// <summary>
	/// Each element maps to its opposite in three pairs: water and fire, air and earth, light and
	/// darkness. Any other element yields none, and the setter ignores assignments.
	/// </summary>
	public TypeElement vulnerability {
		get	{
			if(element == TypeElement.water){
				return TypeElement.fire;
			}
			else if(element == TypeElement.fire){
				return TypeElement.water;
			}
			else if(element == TypeElement.air){
				return TypeElement.earth;
			}
			else if(element == TypeElement.earth){
				return TypeElement.air;
			}
			else if(element == TypeElement.light){
				return TypeElement.darkness;
			}
			else if(element == TypeElement.darkness){
				return TypeElement.light;
			}
			return TypeElement.none;
		}
		set{
			
		}
	}
	
	public GameObject prefabMonster;

	public bool showFoldout;

	private bool identificationOfComponents = false;
	
	private AI_Enemy		script_Enemy;
	private DamageReceiver	script_Damage_Recerved;
	
	private AI_Enemy GetAiEnemy()
	{
		// Only direct children of the prefab are searched, not the root or deeper levels, and the
		// first child carrying the component wins.
		for(int i=0;i<prefabMonster.transform.childCount;i++)
		{
			if(prefabMonster.transform.GetChild(i).GetComponent<AI_Enemy>())
			{
				return prefabMonster.transform.GetChild(i).GetComponent<AI_Enemy>();
			}
		}
		return null;
	}
	private DamageReceiver GetDamageRecerved()
	{
		for(int i=0;i<prefabMonster.transform.childCount;i++)
		{
			if(prefabMonster.transform.GetChild(i).GetComponent<DamageReceiver>())
			{
				return prefabMonster.transform.GetChild(i).GetComponent<DamageReceiver>();
			}
		}
		return null;
	}
	
	public void Synchronization()
	{
		// Without a prefab the cache is cleared, so assigning a prefab later forces a fresh
		// lookup.
		if(prefabMonster == null)
		{
			ResetComponents();
			return;
		}
		if(identificationOfComponents == false)
		{
			IdentificationOfComponents();
		}
		// Each field is written only when it differs, and the vulnerability pushed below is
		// derived from element rather than stored.
		if(script_Enemy!=null)
		{
			if(speedMove != script_Enemy.speedMove)
			{
				script_Enemy.speedMove = speedMove;
			}
			if(damage != script_Enemy.damage)
			{
				script_Enemy.damage = damage;
			}
			if(speedAttack != script_Enemy.speedAttack)
			{
				script_Enemy.speedAttack = speedAttack;
			}
		}
		if(script_Damage_Recerved != null)
		{
			if(hp != script_Damage_Recerved.HP)
			{
				script_Damage_Recerved.HP = hp;
			}
			if(defence != script_Damage_Recerved.precentDefence)
			{
				script_Damage_Recerved.precentDefence = defence;
			}
			if(element != script_Damage_Recerved.resistance)
			{
				script_Damage_Recerved.resistance = element;
			}
			if(vulnerability != script_Damage_Recerved.vulnerability)
			{
				script_Damage_Recerved.vulnerability = vulnerability;
			}
		}
	}
	private void IdentificationOfComponents()
	{				
		identificationOfComponents = true;
		
		script_Enemy = GetAiEnemy();
		
		if(script_Enemy == null) 
		{
			Debug.Log ("need add component AiEnemy in prefabMonster");
		}
		
		script_Damage_Recerved = GetDamageRecerved();
		
		if(script_Damage_Recerved == null) 
		{
			Debug.Log ("need add component Damage_Recerved in prefabMonster");	
		}
		
	}
	public void ResetComponents()
	{				
		identificationOfComponents = false;
		
		script_Enemy = null;
		
		script_Damage_Recerved = null;
	}
}
