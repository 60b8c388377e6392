/*
 * Runs scene spawners in groups with one group active at a time, moving on once no spawner of the
 * current group is still spawning, and wrapping to the first group after the last. Awake builds
 * each group's spawner list from its flags, whose indexes match SpawnsInScene. Start enables only
 * the first group. After the game has started, Update checks the current group and calls
 * NextGroupSpawns. In edit mode Update also logs how each spawner's wave count compares with the
 * number of groups that use it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[ExecuteInEditMode]
public class FormationQueueSpawns : MonoBehaviour
{
    public static FormationQueueSpawns i;

    public List<GroupSpawns> queuesGroupsSpawns = new List<GroupSpawns>();
    public List<SpawnSystem> SpawnsInScene = new List<SpawnSystem>();

    int numberNowGroupSpawns = 0;
    int numberNextGroupSpawns = 0;

    /// <summary>
    /// Gives the spawner count of the current group, or 1 when no groups are set up.
    /// </summary>
    public int amountWorkSpawns
    {
        get
        {
            if(queuesGroupsSpawns.Count == 0)
            {
                return 1;
            }
            return queuesGroupsSpawns[numberNowGroupSpawns].spawnsInGroup.Count;
        }
    }

    void Awake()
    {
        i = this;
        foreach (GroupSpawns group in queuesGroupsSpawns)
        {
            group.spawnsInGroup.Clear();
        }
        foreach (GroupSpawns group in queuesGroupsSpawns)
        {
            // SpawnsOnOrOff[i] belongs to SpawnsInScene[i], so every group's flag array needs at
            // least as many entries as there are scene spawners.
            for (int i = 0; i < SpawnsInScene.Count; i++)
            {
                if (group.SpawnsOnOrOff[i])
                {
                    group.spawnsInGroup.Add(SpawnsInScene[i]);
                }
            }
        }
    }

    void Start()
    {
        for (int i = 1; i < queuesGroupsSpawns.Count; i++)
        {
            foreach (var item in queuesGroupsSpawns[i].spawnsInGroup)
            {
                item.enabled = false;
            }
        }
        foreach (var item in queuesGroupsSpawns[0].spawnsInGroup)
        {
            item.enabled = true;
        }
        numberNextGroupSpawns = numberNowGroupSpawns + 1;
    }

    void Update()
    {
        // Error check
        if (Application.isPlaying == false)
        {
            int[] errorData = new int[SpawnsInScene.Count];
            for (int i = 0; i < SpawnsInScene.Count; i++)
            {
                int countUsing = 0;
                foreach (var item in queuesGroupsSpawns)
                {
                    if (item.SpawnsOnOrOff[i])
                    {
                        countUsing++;
                    }
                }
                // Each group that uses a spawner is expected to consume one of its waves. The
                // difference is positive for waves left over and negative for waves missing: 3
                // waves used by 2 groups gives 1 unused.
                errorData[i] = SpawnsInScene[i].waves.Length - countUsing;
            }
            string error = string.Empty;
            for (int i = 0; i < SpawnsInScene.Count; i++)
            {
                if (errorData[i] > 0)
                {
                    error += string.Format("In Spawner{0} don't used {1} waves ;", i, errorData[i]);
                }
                if (errorData[i] < 0)
                {
                    error += string.Format("In Spawner{0} not enough {1} waves ;", i, -errorData[i]);
                }
            }
            Debug.Log(error);
        }
        // functional
        if (queuesGroupsSpawns.Count == 0 || DefenderObject.i.isGameStarted == false)
        {
            return;
        }
        if (queuesGroupsSpawns[numberNowGroupSpawns].IsSpawnsFinished())
        {
            NextGroupSpawns();
        }
    }
    public void NextGroupSpawns()
    {
        foreach (var item in queuesGroupsSpawns[numberNowGroupSpawns].spawnsInGroup)
        {
            item.enabled = false;
        }
        foreach (SpawnSystem item in queuesGroupsSpawns[numberNextGroupSpawns].spawnsInGroup)
        {
            item.enabled = true;
            // Only spawners with waves left start spawning again. A spawner whose index has
            // reached waves.Length stays idle, so it counts toward its group being finished.
            if (item.indexNowWave < item.waves.Length)
            {
                item.isSpawning = true;
            }
        }
        // change group indexes
        numberNowGroupSpawns = numberNextGroupSpawns;
        // The index wraps to 0 after the last group, so with three groups the order runs 0, 1, 2,
        // 0, 1 and on.
        numberNextGroupSpawns++;
        if(numberNextGroupSpawns == queuesGroupsSpawns.Count)
        {
            numberNextGroupSpawns = 0;
        }
    }
}

[System.Serializable]
public class GroupSpawns
{
    public List<SpawnSystem> spawnsInGroup = new List<SpawnSystem>();
    /// <summary>
    /// One flag per spawner of FormationQueueSpawns.i; a group constructed before it is set (while
    /// the scene loads) starts with none and takes its flags from the scene.
    /// </summary>
    public bool[] SpawnsOnOrOff = new bool[FormationQueueSpawns.i != null ? FormationQueueSpawns.i.SpawnsInScene.Count : 0];

    // return “true”, if all spawns in group contains spawned monsters
    public bool IsSpawnsFinished()
    {
        // A group is finished when none of its spawners is spawning, so an empty group counts as
        // finished at once.
        var nonConcluded = spawnsInGroup.Where(s => s.isSpawning == false).ToList();
        if (nonConcluded.Count == spawnsInGroup.Count)
        {
            return true;
        }
        return false;
    }
}
