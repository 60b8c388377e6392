/*
 * Handles a level map with two-step level buttons. The first click on a button plays its show
 * animation, disables the other buttons and sets isBigScale; the next click on a button loads
 * scene 2 plus its index. The back button undoes the zoom by hiding the last animation and
 * re-enabling all buttons, or loads scene 0 when nothing is zoomed. Button state is handled inside
 * OnGUI.
 */
using UnityEngine;

public class GUI_Levels_Map : MonoBehaviour {
        public bool isBigScale = false;
        // GUI кнопки уровней
        public I_GUI_ButtonTouch[] butonsLevels;
        // GUI кнопка назад
        public I_GUI_ButtonTouch buttonBack;
        /// <summary>
        /// Animation of the zoomed button, kept so the back button can hide it.
        /// </summary>
        I_GUI_Animation lastAnimate;

        void Start() {
                // Unpauses the game when the map starts.
                PauseManager.IsPaused = false;
        }

        void OnGUI() {

                // Button 1 is hidden while button 2 is held.
                if( butonsLevels[2].isPressed ) {
                    butonsLevels[1].onGUI = false;
                } else {
                        butonsLevels[1].onGUI = true;
                }
                //обработка кнопок на третий уровень
                if( butonsLevels[2].isClickButton() ) {
                        // Button 2 is checked before the loop; its scene, 4, equals 2 + 2, as in
                        // the loop.
                        if( isBigScale ) {
                                //загружаем третий уровень
                                LevelLoader.i.StartLoadLevel( 4 );
                        } else {
                                butonsLevels[2].GuiAnimation.PlayAnimateShow();
                                lastAnimate = butonsLevels[2].GuiAnimation;
                                isBigScale = true;
                                OffOtherLevels( 2 );
                        }
                } else {
                        //обработка кнопок на 2-ой и 4-ый уровни
                        for( int i = 0; i < butonsLevels.Length; i++ ) {
                                // Example: with isBigScale false, clicking button 3 zooms it; a
                                // further click on it loads scene 5.
                                if( butonsLevels[i].isClickButton() ) {
                                        if( isBigScale ) {
                                                // загружаем выбранный уровень
                                                LevelLoader.i.StartLoadLevel( 2 + i );
                                        } else {
                                                butonsLevels[i].GuiAnimation.PlayAnimateShow();
                                                lastAnimate = butonsLevels[i].GuiAnimation;
                                                isBigScale = true;
                                                OffOtherLevels( i );
                                        }
                                }
                        }
                }
                //обработка кнопки назад
                if( buttonBack.isClickButton() ) {

                        // In the zoomed state, back returns to the full map instead of leaving the
                        // scene.
                        if( isBigScale ) {
                                lastAnimate.PlayAnimateHide();
                                isBigScale = false;
                                OnAllLevels();
                        } else {
                                LevelLoader.i.StartLoadLevel( 0 );
                        }

                }

        }


        void OffOtherLevels( int indexLevel ) {
                //перебираем кнопки и отключаем все, кроме одной 
                for( int i = 0; i < butonsLevels.Length; i++ ) {
                        // Disabled buttons stay off until OnAllLevels turns every one back on.
                        if( i != indexLevel )
                                butonsLevels[i].currentEnable = false;
                }
        }

        void OnAllLevels() {
                //перебираем кнопки и включаем все
                for( int i = 0; i < butonsLevels.Length; i++ ) {
                        butonsLevels[i].currentEnable = true;
                }
        }
}
