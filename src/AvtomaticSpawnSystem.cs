/*
 * Runs timed enemy waves. Each scene wave holds one spawn plan per ticked spawn point, and each
 * plan gets a list of random monster IDs when play starts; coroutines then play those lists out.
 * In the editor, Update keeps the wave lists and the per-point lists sized to the spawn points and
 * to the monster catalogue. At play, Start calls Formation on every wave to build the ID arrays.
 * StartWaveProgramm waits startTimeDelay, then starts all point coroutines of a wave together,
 * waits timeWaves, then timeBeetwenWave, and moves to the next wave. The nested classes use the
 * static i lookup to start coroutines and read points.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// ExecuteInEditMode lets Update run in the editor, which is where the lists are resized as points
/// or monsters change.
/// </summary>
[ExecuteInEditMode]
public class AvtomaticSpawnSystem : MonoBehaviour {

    [Serializable]
    public class WaveForScene {
        /// <summary>
        /// Set by StartWaveProgramm; waveProgress measures from it.
        /// </summary>
        float timeStartWave;

        public List<bool> availabelPoints = new List<bool>();
        public List<WaveForPoint> spawns = new List<WaveForPoint>();

        /// <summary>
        /// Holds the transforms of ticked points and is rebuilt only by ReCalculateSizeArray in the
        /// editor. It is serialized and only hidden, so Formation at play uses the list saved with
        /// the scene.
        /// </summary>
        [HideInInspector] public List<Transform> activPoints = new List<Transform>();
        public float timeWaves = 30;
        public float complexity = 1;//1 = 100%

        public WaveForScene() {
            timeWaves = 30;
        }

        /// <summary>
        /// Fraction of the wave elapsed on the PauseManager clock. For example, 12 s into a 30 s
        /// wave gives 0.4. It is not clamped, so it passes 1 once the wave length is exceeded.
        /// </summary>
        public float waveProgress { get { float nowTime = PauseManager.time - timeStartWave; return nowTime / timeWaves; } }

        /// <summary>
        /// Starts every point's spawn coroutine on the outer component so they run in parallel.
        /// Formation must already have filled their monstersID.
        /// </summary>
        public void StartWaveProgramm() {
            timeStartWave = PauseManager.time;
            for (int indexSpawn = 0; indexSpawn < spawns.Count; indexSpawn++) {
                i.StartCoroutine(spawns[indexSpawn].StartWaveProgramm());
            }
        }

        /// <summary>
        /// Waits the fixed wave length, not for the point coroutines to finish.
        /// </summary>
        public IEnumerator WaitEndWave() { 
            yield return i.StartCoroutine(DigMetods.WaitTimeIfEnable(i, timeWaves));
        }

        /// <summary>
        /// Pairs activPoints with spawns by index, relying on ReCalculateSizeArray having kept them
        /// the same length. A null transform is skipped and its plan stays unformed.
        /// </summary>
        public void Formation() {
            for (int indexPoint = 0; indexPoint < activPoints.Count; indexPoint++) {
                if (activPoints[indexPoint]) {
                    spawns[indexPoint].Formation(activPoints[indexPoint], timeWaves, complexity);
                }
            }
        }

        /// <summary>
        /// Editor-only sync, called every editor Update. It pads or trims availabelPoints to
        /// points.Length (new points start unticked), rebuilds activPoints from the ticks, then
        /// matches spawns to that count. Example: with 4 points and flags 1 and 3 ticked, you get
        /// two plans named for points 1 and 3.
        /// </summary>
        public void ReCalculateSizeArray() {
            // Returns during play so the saved lists are not rebuilt mid-game.
            if (Application.isPlaying) { return; }

            while (availabelPoints.Count != i.points.Length) {
                if (availabelPoints.Count > i.points.Length) {
                    availabelPoints.RemoveAt(availabelPoints.Count - 1);
                } else {
                    availabelPoints.Add(false);
                }
            }

            activPoints.Clear();
            for (int indexAvailableSpawnPoint = 0; indexAvailableSpawnPoint < availabelPoints.Count; indexAvailableSpawnPoint++) {
                if (availabelPoints[indexAvailableSpawnPoint]) {
                    activPoints.Add(i.points[indexAvailableSpawnPoint]);
                }
            }

            // Plans are removed from the end. Unticking an earlier point therefore leaves its plan
            // in place for the next ticked point, and the last plan is dropped.
            while (spawns.Count != activPoints.Count) {
                if (spawns.Count > activPoints.Count) {
                    spawns.RemoveAt(spawns.Count - 1);
                } else {
                    spawns.Add(new WaveForPoint());
                }
            }

            // Names each plan after its point's index in points, not its slot in spawns.
            int indexActiveElement = 0;
            for (int indexBaseElement = 0; indexBaseElement < availabelPoints.Count; indexBaseElement++) {
                if (availabelPoints[indexBaseElement]) {
                    spawns[indexActiveElement].name = "Точка спауна № " + indexBaseElement;
                    indexActiveElement++;
                }
            }

            // Each plan then sizes its own monster flags.
            for (int indexElement = 0; indexElement < spawns.Count; indexElement++) {
                spawns[indexElement].ReCalculateSizeArray();
            }
        }
    }

    [Serializable]
    public class WaveForPoint {
        [HideInInspector] public float waveProgress;
        [HideInInspector] public Transform point;
        [HideInInspector] public int[] monstersID;

        [HideInInspector] public string name = string.Empty;

        public int countMonsters = 66;
        /// <summary>
        /// Overwritten by Formation with the wave's timeWaves.
        /// </summary>
        float timeWave = 30;
        float complexity = 1;//1 = 100%

        public List<bool> availableMonsters = new List<bool>();

        public WaveForPoint() {
            timeWave = 30;
        }

        /// <summary>
        /// Seconds between spawns, so the count spreads over the wave. For example, 30 s over 66
        /// monsters gives about 0.45 s.
        /// </summary>
        public float timeDelaySpawn { get { return timeWave / countMonsters; } }

        /// <summary>
        /// Spawns monstersID in order, one per delay. waveProgress goes 0, 1/n and so on, and never
        /// reaches 1 inside the loop.
        /// </summary>
        public IEnumerator StartWaveProgramm() {
            for (int indexMonster = 0; indexMonster < monstersID.Length; indexMonster++) {
                waveProgress = (float)indexMonster / (float)monstersID.Length;

                CreateNewMonster(monstersID[indexMonster]);
                yield return i.StartCoroutine(DigMetods.WaitTimeIfEnable(i, timeDelaySpawn));
            }
        }

        void CreateNewMonster(int id) {
            // Instantiates the monster at the point's position and rotation. HP comes from power
            // scaled by the defender's current resources and by this wave's complexity.
            GameObject newMonster = (GameObject)GameObject.Instantiate(StaticBaseInformation.i.monsters[id].prefabMonster, point.position, point.rotation);
            float monsterPower = CalculatePowerMonster(id, DefenderObject.i.resourceInScene);
            newMonster.GetComponentInChildren<DamageReceiver>().HP = StaticBaseInformation.i.monsters[id].CalculateHpByPower(monsterPower * complexity);

            // The first spawn of a monster the profile has not opened queues a new-content message
            // and records it, so the message appears once.
            if (!Profile.TestOpenContentMonster(id)) {
                NewContentMessage.i.AddContentForShow(EnumTypeContent.monster, id);
                BaseContent.i.ApplyOpeningMonster(id);
                Profile.SetNewOpenContentMonster(id);
            }
        }

        /// <summary>
        /// Editor-only: keeps one flag per catalogue monster, adding unticked entries or trimming
        /// from the end.
        /// </summary>
        public void ReCalculateSizeArray() {
            if (Application.isPlaying) { return; }

            while (availableMonsters.Count != StaticBaseInformation.i.monsters.Count) {
                if (availableMonsters.Count > StaticBaseInformation.i.monsters.Count) {
                    availableMonsters.RemoveAt(availableMonsters.Count - 1);
                } else {
                    availableMonsters.Add(false);
                }
            }
        }

        /// <summary>
        /// Copies the wave settings. If any monster is ticked, it builds countMonsters uniform
        /// random picks from the ticked IDs, with repeats allowed. Example: ticked IDs {2,5} with
        /// countMonsters 3 could give [5,2,5].
        /// </summary>
        public void Formation(Transform newPoint, float newTimeWawe, float newComplexity) {
            complexity = newComplexity;
            point = newPoint;
            timeWave = newTimeWawe;

            if (TestVoidAvailableMonster()) {
                List<int> allowedIDs = new List<int>();
                for (int indexMonster = 0; indexMonster < StaticBaseInformation.i.monsters.Count; indexMonster++) {
                    // Reads availableMonsters by catalogue index, so the two lengths must match as
                    // ReCalculateSizeArray keeps them.
                    if (availableMonsters[indexMonster]) {
                        allowedIDs.Add(indexMonster);
                    }
                }

                monstersID = new int[countMonsters];
                for (int indexMonster = 0; indexMonster < countMonsters; indexMonster++) {
                    // The int overload of Random.Range excludes its upper bound, so indexAllowed
                    // always falls inside allowedIDs.
                    int indexAllowed = UnityEngine.Random.Range(0, allowedIDs.Count);
                    monstersID[indexMonster] = allowedIDs[indexAllowed];
                }
            }
        }

        /// <summary>
        /// True if any monster flag is set. Formation uses it so Range never picks from an empty
        /// list.
        /// </summary>
        bool TestVoidAvailableMonster() {
            foreach (bool isAble in availableMonsters) {
                if (isAble) {
                    return true;
                }
            }
            return false;
        }
    }

    static AvtomaticSpawnSystem thisComponent;
    /// <summary>
    /// Lazily found singleton, cached after the first lookup.
    /// </summary>
    public static AvtomaticSpawnSystem i { get { if (thisComponent == null) { thisComponent = FindObjectOfType<AvtomaticSpawnSystem>(); } return thisComponent; } }
    public static event Action WaveProgramStarted;
    /// <summary>
    /// Progress across all waves, gaps included. For example, 50 s into a 170 s total gives about
    /// 0.29. The clock starts at StartWaveProgramm, so startTimeDelay counts here although
    /// timeAllWaves leaves it out. Returns 0 before the first start.
    /// </summary>
    public static float coeffProgress { get { float nowTime = PauseManager.time - i.timeStartSpawn; if (i.isSpawning) { return  nowTime / i.timeAllWaves; } else { return 0; } } }

    public Transform[] points;
    public float timeBeetwenWave = 5;
    public float startTimeDelay = 3;
    public WaveForScene[] waves;

    /// <summary>
    /// Set by WaveProgramm as each wave begins; currentWave reads it.
    /// </summary>
    int indexNowWawe;
    public WaveForScene currentWave { get { return waves[indexNowWawe]; } }
    /// <summary>
    /// Sum of every wave's timeWaves plus one timeBeetwenWave per wave. For example, three 30 s
    /// waves with 5 s gaps give 105 s.
    /// </summary>
    public float timeAllWaves;
    float timeStartSpawn;

    bool isSpawning;
    /// <summary>
    /// Set once the last wave and its trailing gap have passed. BuildingArea stops refunding sales
    /// from then on.
    /// </summary>
    public bool isCompleteSpawns = false;

    [HideInInspector]
    public float difficult = 1;//множитель сложности (в далнейшем можно связать с уровнем)
    public float complexityPercent = 100;
    /// <summary>
    /// Scales monster power. For example, complexityPercent 150 with difficult 1 gives 1.5.
    /// </summary>
    public float coeffComplexity { get { return (complexityPercent / 100f) * difficult; } }  //1 = 100%

    void Start() {
        // Formation runs only at play, building every wave's random monster lists once before
        // anything spawns.
        if (Application.isPlaying) {
            for (int indexWave = 0; indexWave < waves.Length; indexWave++) {
                waves[indexWave].Formation();
            }
        }

        timeAllWaves = 0;
        for (int indexWave = 0; indexWave < waves.Length; indexWave++) {
            timeAllWaves += waves[indexWave].timeWaves;
            timeAllWaves += timeBeetwenWave;
        }
    }

    void Update() {
        // In the editor the lists are resized every frame. The total is recomputed every frame so
        // inspector edits are reflected.
        if (!Application.isPlaying) {
            for (int indexWave = 0; indexWave < waves.Length; indexWave++) {
                waves[indexWave].ReCalculateSizeArray();
            }
        }

        timeAllWaves = 0;
        for (int indexWave = 0; indexWave < waves.Length; indexWave++) {
            timeAllWaves += waves[indexWave].timeWaves;
            timeAllWaves += timeBeetwenWave;
        }
    }

    /// <summary>
    /// Projected resources at a given time: start amount plus per-second income times the time,
    /// truncated. Example: 100 start and 2 per second at 30 s give 160.
    /// </summary>
    public int GetResourceByTime(float targetTime) {
        float free = DefenderObject.i.resourcePerSecond * targetTime;
        float start = DefenderObject.i.startResourceInScene;
        return (int)(free + start);
    }

    /// <summary>
    /// Records the start time for coeffProgress, starts the wave sequence and raises
    /// WaveProgramStarted. Each call starts another sequence.
    /// </summary>
    public void StartWaveProgramm() {
        isSpawning = true;
        timeStartSpawn = PauseManager.time;
        StartCoroutine(WaveProgramm());
        if (WaveProgramStarted != null) { WaveProgramStarted(); }
    }

    /// <summary>
    /// Runs the waves back to back. The gap after the last wave also elapses before
    /// isCompleteSpawns is set.
    /// </summary>
    IEnumerator WaveProgramm() {
        Debug.Log("ожидание стартовой задержки");
        yield return StartCoroutine(DigMetods.WaitTimeIfEnable(this, startTimeDelay));

        for (int indexWave = 0; indexWave < waves.Length; indexWave++) {
            indexNowWawe = indexWave;
            Debug.Log("ожидание окончания " + indexWave + " волны");
            waves[indexWave].StartWaveProgramm();
            yield return StartCoroutine(waves[indexWave].WaitEndWave());
            Debug.Log("ожидание окончания задержки между волнами");
            yield return StartCoroutine(DigMetods.WaitTimeIfEnable(this, timeBeetwenWave));
        }

        isCompleteSpawns = true;
        indexNowWawe++;
    }

    /// <summary>
    /// Power grows linearly with resources: base power × (1 + resources × coeffComplexity).
    /// Example: power 10, 200 resources and coefficient 0.01 give 10 × 3 = 30.
    /// </summary>
    public static float CalculatePowerMonster(int id, int resourceInScene) {
        float difficultMuptipli = resourceInScene * i.coeffComplexity;
        float formula = StaticBaseInformation.i.monsters[id].power * (1 + difficultMuptipli);
        return formula;
    }

    void OnDrawGizmos() {
        // Draws an icon at every spawn point in the scene view.
        for (int i = 0; i < points.Length; i++) {
            Gizmos.DrawIcon(points[i].position, "portal_Gizmo.psd", false);
        }
    }

    [ContextMenu("GetPointsFromChildren")]
    void GetPointsFromChildren() {
        points = new Transform[transform.childCount];
        for (int i = 0; i < points.Length; i++) {
            points[i] = transform.GetChild(i);
        }
    }
}
