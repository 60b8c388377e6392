/*
 * Draws a texture over this object's world position on each GUI pass, shrinking it with camera
 * distance so it behaves like a world-space label.
 */
using UnityEngine;

public class FX_Label : MonoBehaviour {
        public Texture2D texture;
        public Vector2 size;
        public ScaleMode scaleMode;
        public Camera cam;

        void OnGUI () {
                // The camera is looked up by the MainCamera tag only while unset, then cached for
                // later passes.
                if(cam == null) {
                        cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
                }
                if(cam != null) {
                        Vector3 screenPos = cam.camera.WorldToScreenPoint( gameObject.transform.position );
                        // Size falls off as 1/z: size.x 100 at depth 10 with baseSize 500 gives a
                        // width of 10.
                        float distanceMultipler = 1f / screenPos.z;
                        Rect R = new Rect( 0, 0, 0, 0 );
                        R.width = size.x * distanceMultipler * (DigGUI.Size.baseSize / 500f );
                        R.height = size.y * distanceMultipler * (DigGUI.Size.baseSize / 500f );
                        R.x = screenPos.x - R.width / 2;
                        R.y = DigMetods.Upend( screenPos.y, I_GUI.currentScreen.height ) - R.height / 2;
                        GUI.DrawTexture( R, texture, scaleMode );
                }
        }
}
