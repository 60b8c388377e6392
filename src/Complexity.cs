/*
 * Sets the health of a spawned monster's damage receiver from its base power and the current game
 * state, capped at restrictionOnHealth.
 */
using UnityEngine;

public class Complexity {
	// switch all settings what make game hard
	public static void IncreaseShowing (ref GameObject instanteMonster, float difficult, float speedSpawn, int index, float coeffComplexity, int restrictionOnHealth)
	{
		DamageReceiver damageBoss = instanteMonster.GetComponentInChildren<DamageReceiver>();

		
		int amountSpawns = FormationQueueSpawns.i.amountWorkSpawns;
		Debug.Log(amountSpawns);
		// Example: power 10, coefficient 2, resource 30, speedSpawn 1, difficulty 1 and three
		// spawns give 10*2*30/2*1/3 = 100.
		damageBoss.HP = StaticBaseInformation.i.monsters[index].power * coeffComplexity * DefenderObject.i.resourceInScene/ (speedSpawn+1) * difficult / amountSpawns;
		if(damageBoss.HP > restrictionOnHealth){
			damageBoss.HP = restrictionOnHealth;
		}
	}
}
