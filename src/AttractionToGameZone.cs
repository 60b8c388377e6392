using UnityEngine;

[ExecuteInEditMode]
public class AttractionToGameZone : MonoBehaviour
{
    public Transform[] blocksVector;
    public Transform midleTransform;

    public float ang;
    public float maxAngle = 90;
    public float speedMove = 1;

    // Use this for initialization
    void Start()
    {
        // Overrides the inspector value, so the speed in play mode is always 15.
        speedMove = 15;
    }

    // Update is called once per frame
    void Update()
    {

        // In edit mode the blocks only turn to face the middle point, and the camera is left
        // alone.
        if (!Application.isPlaying)
        {
            for (int i = 0; i < blocksVector.Length; i++)
            {
                blocksVector[i].LookAt(midleTransform);
            }
            return;

        }

        Vector3 midlePoint = new Vector3();
        for (int i = 0; i < blocksVector.Length; i++)
        {
            //вычисляем точку
            midlePoint += blocksVector[i].position;
        }

        // The middle point is the average of the block positions, e.g. blocks at x=0 and x=10 give
        // x=5.
        midlePoint /= blocksVector.Length;

        for (int i = 0; i < blocksVector.Length; i++)
        {
            Vector3 vectorMove = CameraControler.i.transform.position - blocksVector[i].position;
            Vector3 normalMeshFilter = blocksVector[i].forward;

            // When the camera is more than maxAngle away from a block's forward direction, it is
            // pulled toward the middle point at speedMove units per second, once a frame however
            // many blocks it is past. Its height is kept.
            if (Vector3.Angle(vectorMove, normalMeshFilter) > maxAngle)
            {
                CameraControler.i.transform.position = Vector3.MoveTowards(CameraControler.i.transform.position, new Vector3(midlePoint.x, CameraControler.i.transform.position.y, midlePoint.z), speedMove * Time.deltaTime);
                break;
            }


        }
        Vector3 vectorMove2 = CameraControler.i.transform.position - blocksVector[0].position;
        Vector3 normalMeshFilter2 = blocksVector[0].forward;
        // Only the angle to the first block is stored, for viewing in the inspector.
        ang = Vector3.Angle(vectorMove2, normalMeshFilter2);
        midleTransform.position = midlePoint;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        for (int i = 0; i < blocksVector.Length - 1; i++)
        {
            Gizmos.DrawLine(blocksVector[i].position, blocksVector[i + 1].position);
        }

        // Closes the outline by joining the last block back to the first.
        Gizmos.DrawLine(blocksVector[0].position, blocksVector[blocksVector.Length - 1].position);
    }
}
