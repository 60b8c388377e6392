using UnityEngine;

/// <summary>
/// Destroys its object timeDeley seconds after Start, so timeDeley may still be set in the frame
/// the component is added.
/// </summary>
public class TimeDestructor : MonoBehaviour
{
    public float timeDeley;

    void Start()
    {
        Destroy(gameObject, timeDeley);
    }
}
