/*
 * One-shot area spell: on Start it finds colliders within radiusAttack whose tag matches the name
 * of targetTag, spawns explosion on each, applies that explosion's PropertySkill to the target,
 * then destroys itself.
 */
using UnityEngine;

public class I_Spell : MonoBehaviour 
{

	public GameObject explosion;
	public float radiusAttack;
	public EnumTargetsTag targetTag;
	public bool createInRoot = false;

	void Start () 
	{
		Collider[] cols = Physics.OverlapSphere (transform.position, radiusAttack);
		foreach (Collider col in cols) 
		{
			if(col.tag.ToString() == targetTag.ToString())
				ApplyDo(col.gameObject);
		}
		Destroy (gameObject);
	}

	void Update () 
	{
	
	}

	void ApplyDo(GameObject target)
	{
		GameObject newEff = null;
		// createInRoot places the effect at the target hierarchy's root instead of the collider's
		// own object.
		if(createInRoot)
			newEff = Instantiate(explosion, target.transform.root.position, target.transform.root.rotation) as GameObject;
		else
			newEff = Instantiate(explosion, target.transform.position, target.transform.rotation) as GameObject;

		// The explosion prefab needs a PropertySkill on its root object, or this call fails.
		newEff.GetComponent<PropertySkill>().ApplyImpacts(target);
	}

}
