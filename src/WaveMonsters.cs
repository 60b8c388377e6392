using UnityEngine;

using System.Collections.Generic;

[System.Serializable]
/// <summary>
///  Level attack consist wave attack. If user defense success new attack start
/// </summary>
public class WaveMonsters {
    public int countPowerAttack = 500;
    public bool[] availableMonsters = new bool[9];

    [System.NonSerialized]
    public int[] waveMonster = new int[0];


    public WaveMonsters ()
    {

    }


    /// <summary>
    /// Picks random monster indices until their summed power reaches countPowerAttack. With no
    /// allowed monster of the base list that has power, nothing is picked.
    /// </summary>
    public void Formation ()
    {
        if(!TestVoidAvailableMonster())
        {
            Debug.Log("need assign available monster");
            return;
        }
        List<int> resultWave = new List<int>();
        float pack = 0;

        while(pack < countPowerAttack)
        {
            int idMonster= Random.Range(0, StaticBaseInformation.i.monsters.Count);
            // Indices past availableMonsters (9 entries) are skipped, so extra monsters in the
            // base list never appear in a wave.
            if(idMonster < availableMonsters.Length && availableMonsters[idMonster])
            {
                resultWave.Add(idMonster);

                // The last pick can overshoot: with target 500 and powers 120, the wave stops at
                // 600.
                pack += StaticBaseInformation.i.monsters[idMonster].power;
            }

            
        }

        waveMonster = resultWave.ToArray();
    }

    /// <summary>
    /// Returns true when at least one monster of the base list with power is allowed; an empty
    /// array gives false.
    /// </summary>
    bool TestVoidAvailableMonster ()
    {
        for(int idMonster = 0; idMonster < availableMonsters.Length && idMonster < StaticBaseInformation.i.monsters.Count; idMonster++)
        {
            if(availableMonsters[idMonster] && StaticBaseInformation.i.monsters[idMonster].power > 0)
                return true;
        }

        return false;
    }
}
