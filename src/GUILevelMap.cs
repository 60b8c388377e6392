/*
 * Runs the level-select map, where each toolbar element is a level. A first click on an element
 * selects it, swapping its label for the translated play text and showing its highlight texture; a
 * second click on the same element loads its scene. Button and label visibility follow the
 * isLockLevel flags of OpenLockManeger.i.levels, matched to elements by index. These are refreshed
 * through the ChangeLockedLevel event, which is subscribed in Start and released in OnDestroy.
 * Opening and closing the shop hide and show the map through coroutines that wait for its group
 * animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

public class GUILevelMap :MonoBehaviour {
        public I_GUI[] elementsToHiding;
        public GameObject LevelMapParent;
        public I_GUI_Button buttonBack;
        public I_GUI_Button buttonShop;
        public ElementForLEvelMap[] elements;
        public I_GUI_ToolBar toolBar;
        public I_GUI_Text textDonateMoney;
        /// <summary>
        /// Index of the element selected before the current click; its label and highlight are
        /// restored when another element is chosen.
        /// </summary>
        int previewToolBarState = 0;
        public Texture2D commonStyleLeft, commonStyleRight, newStyleLeft, newStyleRight;
        /// <summary>
        /// Holds the original label of the selected element while that element shows the play text.
        /// </summary>
        public string lastName;




        [Serializable]
        public class ElementForLEvelMap {
                public I_GUI_Toggle toogle;
                public I_GUI_Button buttonToggle;
                public I_GUI_Text textButton;
                public I_GUI_Texture gui_texture;
        }



        /// <summary>
        /// Forces the first click to count as a selection even if it hits the toolbar's initially
        /// active element.
        /// </summary>
        bool isNotSelectAnyLevel = true;

        void OnEnable() {
                Shop2.E_OpenShop += OpenShop;
                Shop2.E_CloseShop += CloseShop;
                toolBar.OnElementSelected += OnButtonLevelClicked;
        }

        void OnDisable() {
                Shop2.E_OpenShop -= OpenShop;
                Shop2.E_CloseShop -= CloseShop;
                toolBar.OnElementSelected -= OnButtonLevelClicked;
        }

        public void Start() {
		for( int i = 0; i < elements.Length; i++ ){
                        // OpenLockManeger.i.levels must have at least as many entries as elements.
                        elements[i].buttonToggle.onGUI = OpenLockManeger.i.levels[i].isLockLevel;
                }
                elements[10].textButton.enabled = OpenLockManeger.i.levels[10].isLockLevel;
                elements[11].textButton.enabled = OpenLockManeger.i.levels[10].isLockLevel;

                // The label is saved before any element is renamed, and previewToolBarState is set
                // from the same active element, so the first selection restores the right one.
                lastName = elements[toolBar.nowActiveElement].textButton.text;
                SelectLastLockedLevel();
                previewToolBarState = toolBar.nowActiveElement;
                OpenLockManeger.i.ChangeLockedLevel += ChangedLockedLevel;
        }

        void Awake() {

        }

        void OnButtonLevelClicked( int indexElement ) {
                // Example: with element 2 selected, clicking 5 selects 5; clicking 2 again loads
                // scene 2 + 3 = 5.
                if( previewToolBarState != indexElement || isNotSelectAnyLevel ) {
                        isNotSelectAnyLevel = false;
                        elements[previewToolBarState].textButton.text = lastName;
                        lastName = elements[toolBar.nowActiveElement].textButton.text;
                        elements[toolBar.nowActiveElement].textButton.text = StringsForTranslate.i.play;
                        elements[previewToolBarState].gui_texture.currentEnable = false;
                        elements[toolBar.nowActiveElement].gui_texture.currentEnable = true;
                        elements[toolBar.nowActiveElement].gui_texture.GuiAnimation.PlayAnimateShow();
                        previewToolBarState = toolBar.nowActiveElement;
                } else {
                        LevelLoader.i.StartLoadLevel( toolBar.nowActiveElement + 3 );
                        LevelMapParent.PlayAnimateInChildren( false );
                        toolBar.togglesCase[toolBar.nowActiveElement].onLock = false;
                }
        }

        void OnDestroy() {
                if( OpenLockManeger.i != null ) {
                        OpenLockManeger.i.ChangeLockedLevel -= ChangedLockedLevel;
                }
        }

        void Update() {
                if( buttonBack.isClickButton() ) {
                        LevelLoader.i.StartLoadLevel( 1 );
                        buttonBack.GuiAnimation.PlayAnimateHide();
                }
                // Rebuilt every frame, so any change to Profile.donateMoney shows without an
                // event.
                textDonateMoney.text = StringsForTranslate.i.nameDonateMoney + " " + Profile.donateMoney.ToString();

                if( buttonShop.isClickButton() ) {
                        Shop2.i.Show();
                }
        }

        void ChangedLockedLevel( int idLevel ) {
                I_GUI_Button buttonLevel = elements[idLevel].buttonToggle;
                bool isLock = OpenLockManeger.i.levels[idLevel].isLockLevel;

                elements[idLevel].textButton.currentEnable = isLock;
                buttonLevel.onGUI = isLock;
                if( idLevel == 11 || idLevel == 12 ) {
                        elements[idLevel].textButton.enabled = false;
                }
        }

        void SelectLastLockedLevel() {
                // Counts levels whose isLockLevel is true. With 4 such levels, toggle 3 gets the
                // new style (odd, so newStyleRight) and toggle 2 gets the common one
                // (commonStyleLeft).
                int unlockNumderLevel = OpenLockManeger.i.levels.Where( level => level.isLockLevel ).Count();
                SetStyle( unlockNumderLevel - 1, true );
                SetStyle( unlockNumderLevel - 2 );
        }

        [ContextMenu( "Open Window" )]
        void OpenShop() {
                StartCoroutine( PlayAnimateHide() );
        }

        [ContextMenu( "Close Window" )]
        void CloseShop() {
                StartCoroutine( PlayAnimateShow() );
        }

        void SetStyle( int toggleId, bool isNewStyle = false ) {
                // Guards the count-1 and count-2 indexes from SelectLastLockedLevel when fewer
                // than two levels qualify.
                if( toggleId < 0 )
                        return;
                if( isNewStyle ) {
                        // Even indexes take the left texture and odd ones take the right.
                        elements[toggleId].toogle.my_Style.normalTexture = toggleId % 2 == 0 ? newStyleLeft : newStyleRight;
                } else {
                        elements[toggleId].toogle.my_Style.normalTexture = toggleId % 2 == 0 ? commonStyleLeft : commonStyleRight;
                }
        }

        public IEnumerator PlayAnimateHide() {
                LevelMapParent.PlayAnimateInChildren( false );
                yield return StartCoroutine( LevelMapParent.WaintEndGroupAnimation() );
                foreach( var element in elementsToHiding ) {
                        element.gameObject.SetActive( false );
                }
        }

        /// <summary>
        /// Objects are reactivated before the animation plays. This is the reverse of
        /// PlayAnimateHide, which deactivates them only after the animation ends.
        /// </summary>
        public IEnumerator PlayAnimateShow() {
                foreach( var element in elementsToHiding ) {
                        element.gameObject.SetActive( true );
                }
                LevelMapParent.PlayAnimateInChildren( true );
                yield return StartCoroutine( LevelMapParent.WaintEndGroupAnimation() );
        }

}
