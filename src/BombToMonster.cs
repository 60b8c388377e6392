/*
 * Drops a copy of prefabBomb on up to countTarget objects tagged with targetTag's name. The bombs
 * spawn one after another, timeBeetweenBomb seconds apart. Targets are gathered once, when the
 * coroutine starts, so objects tagged later are not bombed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class BombToMonster : MonoBehaviour
{

    public EnumTargetsTag targetTag;
    public GameObject prefabBomb;
    public int countTarget = 3;
    public float timeBeetweenBomb = 0.1f;

    // Use this for initialization
    void Start()
    {

        StartCoroutine(CreateBombs());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator CreateBombs()
    {
        GameObject[] arrayTargets = GameObject.FindGameObjectsWithTag(targetTag.ToString());
        // If fewer tagged objects exist than countTarget, only those are bombed, and none are
        // bombed when nothing is found.
        int currentCountTargets = Mathf.Min(countTarget, arrayTargets.Length);

        Vector3[] arrPoints = new Vector3[currentCountTargets];
        for (int i = 0; i < currentCountTargets; i++)
        {
            int index = (int)(currentCountTargets * ((float)i / currentCountTargets));
            // The bomb lands at the top-level object's position, not at the tagged child's.
            arrPoints[i] = arrayTargets[index].transform.root.position;
        }

        for (int i = 0; i < arrPoints.Length; i++)
        {
            Instantiate(prefabBomb, arrPoints[i], prefabBomb.transform.rotation);
            yield return new WaitForSeconds(timeBeetweenBomb);
        }
    }
}
