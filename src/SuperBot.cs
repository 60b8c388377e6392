/*
 * At Start, places a copy of oculusPrefab at each BuildingArea's build point, found once, with its
 * tower's attack speed multiplied by ten. It also sets DefenderObject.HP back to 100 every frame.
 */
using UnityEngine;

public class SuperBot : MonoBehaviour
{
    BuildingArea[] allPod;
    public GameObject oculusPrefab;
    public bool doOnStart;
    void Start()
    {
        allPod = GameObject.FindObjectsOfType<BuildingArea>();
        if (doOnStart)
        {
            CreateTowers();
        }
    }

    [ContextMenu("CreateTowers")]
    void CreateTowers()
    {
        // The context-menu entry uses the list filled in Start.
        for (int i = 0; i < allPod.Length; i++)
        {
            GameObject newTower = Instantiate(oculusPrefab, allPod[i].pointBuildTower.position, allPod[i].pointBuildTower.rotation) as GameObject;
            AI_Tower towerScript = newTower.GetComponentInChildren<AI_Tower>();
            towerScript.speedAttack *= 10;
            for (int j = 0; j < towerScript.componentsImpacts.Count; j++)
            {
            }

        }
    }

    // Update is called once per frame
    void Update()
    {
        DefenderObject.HP = 100f;
    }
}
