/*
 * Moves this object onto the target's position each frame, after other updates.
 */
using UnityEngine;

public class MovementOfThePointOfTheObject : MonoBehaviour 
{
    public Transform target;

    void LateUpdate()
    {
        transform.position = target.position;
    }
}
