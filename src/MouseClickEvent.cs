/*
 * Treats a press and release over the same BuildingArea as a click. On press it raycasts through
 * targetMask and remembers which area was hit. On release it sends OnMouseUpAsButton1 to the hit
 * collider only if it resolves to the same index. Areas are gathered once in Start, and all input
 * is ignored while any area's context menu is open.
 */
using UnityEngine;

public class MouseClickEvent : MonoBehaviour
{
    public static MouseClickEvent thisComponent;
    Camera cam;
    public LayerMask targetMask;
    BuildingArea[] arrPOD;
    int indexPodWasPressed = -1;

    public static MouseClickEvent i
    {
        get
        {
            if (thisComponent == null)
            {
                thisComponent = FindObjectOfType<MouseClickEvent>();
            }
            return thisComponent;
        }
        set
        {
            thisComponent = value;
        }
    }
    // Use this for initialization
    void Start()
    {
        cam = Camera.main;
        arrPOD = FindObjectsOfType<BuildingArea>();
    }

    // Update is called once per frame
    void Update()
    {
        if (TestOpenOtherPOD()) return;
        Vector2 currentPosition = GetCurrentMouseOrTochPosition();

        Ray ray = cam.ScreenPointToRay(currentPosition);
        RaycastHit hit;

        if (Input.GetMouseButtonDown(0) || (Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Began))
        {

            indexPodWasPressed = -1;
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, targetMask))
            {
                // A hit collider with no BuildingArea, or one missing from arrPOD, gives -1.
                indexPodWasPressed = FindIndexPod(hit.collider.GetComponent<BuildingArea>());
            }


        }
        if (Input.GetKeyUp(KeyCode.Mouse0) || (Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Ended))
        {
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, targetMask))
            {
                // Because both sides can be -1, a release on a collider without a listed
                // BuildingArea also matches after a press that hit nothing.
                if (indexPodWasPressed == FindIndexPod(hit.collider.GetComponent<BuildingArea>()))
                {
                    indexPodWasPressed = -1;
                    // RequireReceiver makes Unity log an error if no component handles the
                    // message.
                    hit.collider.SendMessage("OnMouseUpAsButton1", SendMessageOptions.RequireReceiver);
                }


            }

        }





        Debug.DrawRay(cam.transform.position, ray.direction * 100, Color.white);

    }

    int FindIndexPod(BuildingArea pod)
    {
        for (int i = 0; i < arrPOD.Length; i++)
        {
            if (arrPOD[i] == pod)
            {
                return i;
            }
        }
        return -1;
    }

    Vector2 GetCurrentMouseOrTochPosition()
    {
        Vector2 returnV2;
        returnV2 = new Vector2();

        // When any touch exists, the first touch is used and the mouse is ignored.
        if (Input.touches.Length > 0)
        {
            returnV2 = Input.touches[0].position;
        }
        else
        {
            returnV2 = Input.mousePosition;
        }

        return returnV2;
    }

    bool TestOpenOtherPOD()
    {
        for (int i = 0; i < arrPOD.Length; i++)
        {
            if (arrPOD[i].contexMenu.currentEnable) return true;
        }


        return false;
    }
}
