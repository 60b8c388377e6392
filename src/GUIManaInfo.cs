/*
 * Copies the available resource count from Money.i and Profile.donateMoney into two text labels
 * every frame.
 */
using UnityEngine;

[AddComponentMenu("Tower Defence/GUI/GUIManaInfo")]
public class GUIManaInfo : MonoBehaviour {
        public static GUIManaInfo thisComponent;

        public I_GUI_Text manaText;
        public I_GUI_Text immuniteText;

        /// <summary>
        /// Lazily finds the scene instance on first access; the setter can replace it, and
        /// assigning null makes the next read search again.
        /// </summary>
        public static GUIManaInfo i {
                get {
                        if( thisComponent == null ) {
                                thisComponent = FindObjectOfType( typeof( GUIManaInfo ) ) as GUIManaInfo;
                        }

                        return thisComponent;
                }
                set {
                        thisComponent = value;
                }
        }

        void Update() {
                manaText.text = Money.i._availableResource.ToString();
                immuniteText.text = Profile.donateMoney.ToString();
        }
}
