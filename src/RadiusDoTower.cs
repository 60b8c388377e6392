using UnityEngine;

/// <summary>
/// Shows a radius on the ground through the Projector on this object, as BuildingArea shows a
/// tower's attack range.
/// </summary>
public class RadiusDoTower : MonoBehaviour
{
    public float radius
    {
        set { GetComponent<Projector>().orthographicSize = value; }
    }
}
