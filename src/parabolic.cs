/*
 * Moves someObject along an arc from Ta to Tb, one pass per second, and draws that arc as gizmos.
 * SampleParabola takes the straight line between the two points at t and adds an offset of
 * sin(t·π)·height. The offset is zero at both ends and at its greatest at t = 0.5.
 */
using UnityEngine;

public class parabolic : MonoBehaviour {
 

    public Transform someObject;
    private float objectT;
 
    public Transform Ta, Tb;  // Set these to your two Transforms (start and end).
    public float h;  // Set this to the height of the arc.
 
    private Vector3 a, b;
 
    void Update() {
        if (Ta && Tb) {
            a = Ta.position;
            b = Tb.position;
 
            if (someObject) {
                // Time.time % 1 runs t from 0 to 1 every second, so the object jumps back to the
                // start at each new second.
                objectT = Time.time % 1;
                someObject.position = SampleParabola(a, b, h, objectT);
            }
        }
    }
 
   
    void OnDrawGizmos() {      

		GUI.skin.box.fontSize = 16; 
		GUI.Box( new Rect( 10,10,100,25), h + "" );

        Gizmos.color = Color.red;
        Gizmos.DrawLine(a,b);
 
        // f runs from 0 to 20, so t goes from 0 to 1 in steps of 0.05. The first sample equals a,
        // so the first segment has zero length and 20 visible segments follow, alternating blue
        // and green.
        float steps = 20.0f;
 
        Vector3 prev = a;
        for(float f = 0; f < steps+1; ++f) {
            Vector3 cur = SampleParabola(a,b,h,f/steps);
 
            Gizmos.color = ((f % 2) == 0) ? Color.blue : Color.green;
            Gizmos.DrawLine(prev, cur);
            prev = cur;
        }
    }
 
 
    Vector3 SampleParabola( Vector3 start, Vector3 end, float height, float t) {
        // Ends less than 0.1 apart in height count as level, and the arc is lifted straight up.
        // Example: start (0,0,0), end (10,0,0), height 2, t 0.5 gives (5,2,0).
        if (Mathf.Abs(start.y - end.y) < 0.1f) {
            //start and end are roughly level, use a simpler calculation
            Vector3 travelDirection = end - start;
            Vector3 result = start + t * travelDirection;
            result.y += Mathf.Sin(t * Mathf.PI) * height;
            return result;
        } else {  
            //start and end are not level, gets more complicated
            Vector3 travelDirection = end - start;
            // For ends at different heights, the offset is perpendicular to the travel direction.
            // right is the cross product of the travel and level directions, up is right × travel,
            // and up's sign is flipped when the end is higher than the start.
            Vector3 levelDirecteion = end - new Vector3(start.x, end.y, start.z);
            Vector3 right = Vector3.Cross(travelDirection, levelDirecteion);
            Vector3 up = Vector3.Cross(right, travelDirection);
            if (end.y > start.y) up = -up;
            Vector3 result = start + t * travelDirection;
            result += Mathf.Sin(t * Mathf.PI) * height * up.normalized;
            return result;
        }
    }
    float CalculateVelocity(float startValue, float endValue, float needDeference, float time)
	{
		float temp = 0;
		
		
		return temp;
	}
}
