using UnityEngine;

[AddComponentMenu("Tower Defence/GUI/GUIAttackInfo")]
[ExecuteInEditMode]
public class GUIAttackInfo :MonoBehaviour {
        public I_GUI_ProgressBar WaveProgressBar;
        //variable for instance
        private static GUIAttackInfo thisComponent;

        //this property to take an instance of the class
        public static GUIAttackInfo i {
                // Caches the first instance found in the scene. The setter can replace it.
                get {
                       if(thisComponent == null) {
                               thisComponent = FindObjectOfType<GUIAttackInfo>() ;
                      }
                         return thisComponent;
                }
                set {
                        thisComponent = value;
                }
        }
        // this method to access the GUI tree
        void OnGUI() {
		float coef = AvtomaticSpawnSystem.coeffProgress;
		
		// this construction is necessary due to the fact that in the process of creating a counter AvtomaticSpawnSystem.coeffProgress can take negative values and the value could be more than 1
		coef = Mathf.Clamp( coef, 0, 1 );
		
		// The bar only ever receives a value in 0..1.
		WaveProgressBar.coefficientProgress = coef;
        }
}
