/*
 * Keeps a projectile's trail alive after impact. When AppyImpacts fires, the trail detaches from
 * its parent and is destroyed after the TrailRenderer's time, so it outlives the projectile.
 */
using UnityEngine;

public class WaitEndTrailProjectile : MonoBehaviour
{
    public I_Projectile projectile;
    // Use this for initialization
    void Start()
    {
        if (projectile == null)
        {
            projectile = transform.root.GetComponent<I_Projectile>();
        }
        projectile.AppyImpacts += StartDelay;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void StartDelay()
    {
        transform.parent = null;
        Invoke("DestroyThis", GetComponent<TrailRenderer>().time);
    }
    void DestroyThis()
    {
        Destroy(gameObject);
    }
}
