/*
 * Moves a projectile toward a target, either straight or along an arc, and on arrival applies
 * every PropertySkill in its children to that target. countTargets counts the hits left. After
 * each non-final hit it is decremented and FindNearestTarget picks the closest enemy within
 * minDistanceToTarget that has not been hit yet. The projectile is destroyed after its last hit or
 * when no target remains, and OnDestroy then raises AppyImpacts. SetTarget and ChangeParametrsUp
 * have their effect only if called before Start, since Start reads the target and speed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[AddComponentMenu("Tower Defence/Other/Снаряд")]
public class I_Projectile : MonoBehaviour 
{
	AnimationCurve parobolicCurve;
	public bool isParabolicMovement;
	float timeMoveProjectile;
	float startDistance;
	float startHeight;

	bool isBaffMode = false;
	/// <summary>
	/// Boost percent set by ChangeParametrsUp; it stays 0 otherwise, and PropertySkill ignores a 0
	/// boost.
	/// </summary>
	int percentUpParametrs;

	public event DELEGATE_void AppyImpacts;

	GameObject target;
	public float speedMove = 5;
	float speedMoveUp = 1.5f;
	/// <summary>
	/// Update resets this to one frame's travel, so arrival means being within one step of the
	/// target.
	/// </summary>
	float distanceForUse = 0.1f;

	public float minDistanceToTarget = 10;
	/// <summary>
	/// Holds the starting countTargets, so the per-hit multiplier can be computed as the count
	/// drops.
	/// </summary>
	int maxCountTargets;
	public int countTargets = 5;
	public List<GameObject> listAffectedTargets = new List<GameObject>(); 

	/// <summary>
	/// With no target set through SetTarget, or with it already destroyed, the nearest enemy is
	/// taken; with none, Update destroys the projectile.
	/// </summary>
	void Start()
	{
		maxCountTargets = countTargets;
		if(target == null)
		{
			target = FindNearestTarget(target);

		}
		if(target == null)
			return;
		// Distance is measured on the XZ plane only; the travel time derived from it drives the
		// arc height.
		startDistance = Vector2.Distance(transform.position.ToXZVector2(), target.transform.position.ToXZVector2());
		timeMoveProjectile = startDistance / speedMove;
		startHeight = transform.position.y;
		speedMoveUp = speedMove * 1.5f;

		// The curve runs from +1 at the start of flight to -1 at the end, so vertical speed goes
		// from rising to falling.
		parobolicCurve = new AnimationCurve();
		parobolicCurve.AddKey(new Keyframe(0,1));
		parobolicCurve.AddKey(new Keyframe(1,-1));

	}

	void Update () 
	{
		if(target != null)
		{
			distanceForUse = speedMove * Time.deltaTime;
			Vector3 direction = target.transform.position - transform.position;

			if (!isParabolicMovement) 
			{
				direction = direction.normalized * (speedMove * Time.deltaTime);
				transform.LookAt(target.transform);
			}
			else
			{
				direction = direction.normalized * (speedMove * Time.deltaTime);

				float nowDistance = Vector2.Distance(transform.position.ToXZVector2(), target.transform.position.ToXZVector2());
				// If the target is not higher than the start, maxTimeInFlight is 1 and the curve
				// input is simply the fraction of horizontal distance covered. At halfway the
				// curve gives 0, so the arc peaks mid-flight.
				float time =  timeMoveProjectile / 2 * speedMoveUp;
				float maxHeight = Mathf.Max(target.transform.position.y, startHeight) + time;
				float maxTimeInFlight = (maxHeight - startHeight) / time;
				float nowTimeInFlight = (startDistance - nowDistance) / startDistance;
				float normalizirimNowTimeInFlight = nowTimeInFlight / maxTimeInFlight;
				float normalizirimNowTimeInFlightToCurve = parobolicCurve.Evaluate(normalizirimNowTimeInFlight);
				direction.y = normalizirimNowTimeInFlightToCurve * (speedMoveUp * Time.deltaTime);
				// Arc flight hits at 95 percent of the horizontal distance, without the distance
				// check used for straight flight.
				if(nowTimeInFlight >= 0.95f)
				{
					ApplyDo();   
					return;
				}
			}

			transform.position += direction;

			if(Vector3.Distance(transform.position, target.transform.position) < distanceForUse)
				ApplyDo();
		}
		else
		{
			Destroy(gameObject);
		}
	}

	void OnDestroy()
	{
		if (AppyImpacts != null) 
		{
			AppyImpacts ();
		}
	}

	void ApplyDo()
	{
		// Every hit but the last passes a boost of percentUpParametrs times (1 + remaining/max).
		// With max 5, the first hit gets 2 times and the final one 1.2 times.
		if(countTargets > 1)
		{
			PropertySkill[] arrImpact = GetComponentsInChildren<PropertySkill>();
			foreach (PropertySkill curImpact in arrImpact)
            {
                float percent = 1 + ((float)countTargets / maxCountTargets);
				curImpact.ApplyImpacts(target, percentUpParametrs * percent);
				
            }
			countTargets --;
			target = FindNearestTarget(target);
			// With no next target, target stays null and the next Update destroys the projectile.
			if(target == null)
				return;
			// The flight restarts from the current position, so the arc is recomputed for the new
			// leg.
			startDistance = Vector2.Distance(transform.position.ToXZVector2(), target.transform.position.ToXZVector2());
			timeMoveProjectile = startDistance / speedMove;
			startHeight = transform.position.y;

		}
		else
		{
			PropertySkill[] arrImpact = GetComponentsInChildren<PropertySkill>();
            foreach (PropertySkill curImpact in arrImpact)
            {
                float percent = 1 + ((float)countTargets / maxCountTargets);
				curImpact.ApplyImpacts(target, percentUpParametrs * percent);
            }
            Destroy(gameObject);
		}
	}

	GameObject FindNearestTarget(GameObject oldTarget)
	{ 
		List<GameObject> ListTargets = new List<GameObject>();
		ListTargets.AddRange (GameObject.FindGameObjectsWithTag ("enemy"));
		if (ListTargets.Count == 0) 
		{
						return null;
		} else 
		{
			List<float> distances = new List<float>();
			foreach (GameObject target in ListTargets) 
			{
				// Skips enemies already hit and the current one; only enemies inside
				// minDistanceToTarget become candidates.
				if(listAffectedTargets.Contains(target))
				{
					continue;
				}

				if(target == oldTarget) continue;

				float distMoiNow = Vector3.Distance (target.transform.position, transform.position);
				if(minDistanceToTarget > distMoiNow)
					distances.Add (distMoiNow);
			}
			float mindist = Mathf.Min (distances.ToArray()); 
			foreach (GameObject target in ListTargets)
			{
				float distMoiNow = Vector3.Distance (target.transform.position, transform.position);
				if(distMoiNow == mindist)
				{
					// The previous target is recorded, not the returned one, so later chains avoid
					// enemies already struck.
					listAffectedTargets.Add(oldTarget);
					return target;
				}
			}
		}
		return null;
	}

	public void SetTarget(GameObject Ltarget)
	{
		target = Ltarget;
	}

	public void ChangeParametrsUp(int LpercentUpParametrs = 1)
	{
		// Speed grows by the given percent, so 5 with 20 becomes 6.
		speedMove =  speedMove + speedMove * LpercentUpParametrs / 100;
		percentUpParametrs = LpercentUpParametrs;
	}
}
