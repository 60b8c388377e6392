/*
 * A projectile that flies to an enemy-tagged target, applies its PropertySkill impacts on arrival,
 * then jumps to the nearest other enemy in range, for up to countTargets hits. Without a target it
 * searches every frame and schedules its own destruction while none is found.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChainLightning : MonoBehaviour
{

	bool isBaffMode;
	int percentUpParametrs = 0;
	private float distanceForUse = 0.1f;
    public int countTargets = 5; //цепь молнии 5 шт.
	public GameObject target;
	public float minDistanceToTarget = 5; //min distance do find enemies
	public float speedMove = 30;

	void Start()
	{
		// The arrival radius grows with speed. At 30 units/s it is 0.6, one frame's travel at 50
		// fps.
		distanceForUse = speedMove / 50;
	}

	void Update()
	{
		if(target != null)
		{
			Vector3 deltaV = target.transform.position - transform.position;
			deltaV = deltaV.normalized * speedMove * Time.deltaTime;
			transform.position += deltaV;

			if(Vector3.Distance(transform.position, target.transform.position) < distanceForUse)
			{
                // Each arrival spends one charge. Once none remain, the next arrival destroys the
                // bolt without applying impacts.
                if (countTargets > 0)
                {
                    PropertySkill propSkill = GetComponent<PropertySkill>();
                    if (propSkill)
                    {
                        propSkill.ApplyImpacts(target, percentUpParametrs);
                    }
                    else
                    {
                        Debug.Log("need add component PropertySkill to explosion prefab");
                    }

                    countTargets--;
                    // Only the enemy just hit is excluded from the search; enemies hit earlier can
                    // be chosen again.
                    target = FindNearestTarget(target);
                }
				else
					Destroy(gameObject);
			}
		}
		else
		{
			// Retargets every frame while there is no target. CancelInvoke drops the pending
			// self-destruct once an enemy turns up.
			target = FindNearestTarget(target);
			if(target == null)
				InvokeRepeating("DestroyThis", 3, 3);
			else
				CancelInvoke();
		}
	}

    void DestroyThis()
    {
        Destroy(gameObject);
    }

    public void SetTarget(GameObject Ltarget)
    {
        target = Ltarget;
    }
    public void ChangeParametrsUp(int LpercentUpParametrs)
    {
        // Raises speed by a percent, e.g. 30 at 20 gives 36. The percent is also passed to each
        // impact.
        speedMove = speedMove + (speedMove * LpercentUpParametrs) / 100;
        percentUpParametrs = LpercentUpParametrs;
    }

	GameObject FindNearestTarget(GameObject oldTarget)
	{
		GameObject[] possibleTargets = GameObject.FindGameObjectsWithTag("enemy");

		if(possibleTargets.Length == 0)
			return null;

		List<float> distances = new List<float>();
		foreach(GameObject oneTarget in possibleTargets)
		{
			if(oldTarget == oneTarget)
				continue;

			float distanceToTarget = Vector3.Distance(oneTarget.transform.position, transform.position);
			if(minDistanceToTarget > distanceToTarget)
				distances.Add(distanceToTarget);
		}

		float minDistance = Mathf.Min(distances.ToArray());

		foreach(GameObject oneTarget in possibleTargets)
		{
			float dist = Vector3.Distance(oneTarget.transform.position, transform.position);
			if(dist == minDistance)
				return oneTarget;
		}

		return null;
	}
}
