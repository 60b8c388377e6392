/*
 * For every real route from MarshrutMaster, smooths its inverted path into points spaced distance
 * / count apart and keeps at most count of them in reverse order. It then starts one coroutine per
 * route that waits timeDelayBeetweenSpawn once per point through DigMetods.WaitTimeIfEnable. The
 * last real route's smoothed points stay in arrPoints for the selected-gizmo spheres.
 */
using UnityEngine;
using System.Collections;

public class Spell_Privivka : MonoBehaviour {

    public GameObject prefabMob;
    public float timeDelayBeetweenSpawn;
    Vector3[] arrPoints;
    public float distance = 5;
    public int count = 10;
    public float distanceBeetweenMobs
    {
        get
        {
            // Spacing for the Bezier smoothing: the defaults give 5 / 10 = 0.5 units between
            // points.
            return distance / count;
        }
    }

	// Use this for initialization
	void Start ()
    {
        for (int i = 0; i < MarshrutMaster.i.arrMarshruts.Length; i++)
        {
            if (MarshrutMaster.i.arrMarshruts[i].isReal)
            {
                arrPoints = MarshrutMaster.i.arrMarshruts[i].GetInvertPointsPatch();
                Bezier bezier = new Bezier(arrPoints, false);
                arrPoints = bezier.GetSmoothingPoints(distanceBeetweenMobs);
                // Takes the first count smoothed points, or fewer if the path is short, and
                // reversing them means the coroutine walks them from the last kept point back to
                // the first.
                Vector3[] points = new Vector3[Mathf.Min(arrPoints.Length, count)];

                for (int j = 0; j < points.Length; j++)
                {
                    points[j] = arrPoints[j];
                }
                System.Array.Reverse(points);
                
                StartCoroutine(ProgrammSpawnMobForRoad(points, timeDelayBeetweenSpawn));
            }
        }
    }
    private void OnDrawGizmosSelected()
    {
        if (arrPoints == null)
            return;
        for (int i = 0; i < arrPoints.Length; i++)
        {

            Gizmos.color = Color.red;
            Gizmos.DrawSphere(arrPoints[i], 0.2f);
        }
    }

    

    IEnumerator ProgrammSpawnMobForRoad(Vector3[] arrPoints, float timeBeetweenCreate)
    {
        for (int i = 0; i < arrPoints.Length; i++)
        {
            yield return StartCoroutine(DigMetods.WaitTimeIfEnable(this, timeBeetweenCreate));
            
        }
    }

}
