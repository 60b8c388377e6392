/*
 * Shows a share dialog after a victory and publishes its message through SocialPublisher.
 * NewMessage, subscribed to GUIFinalWindow's E_Victory in Start, fills the message window with the
 * current level's title, text and photo. OK either sends the text directly or swaps to a login
 * window, whose login button is enabled only when both fields are filled. Cancel closes the dialog
 * and raises E_CompletePublish. SuccessPublisher closes whichever window is open, raises the same
 * event and adds countDonateToAward to Profile.donateMoney. FailurePublisher shows the error text
 * for a limited time.
 */
using UnityEngine;
using System.Collections;

public class GUIMelraria : MonoBehaviour {
        public static GUIMelraria thisComponent;
        /// <summary>
        /// Assigned in Awake, so it is unset for any script that reads it earlier.
        /// </summary>
        public static GUIMelraria i;
        public I_GUI_Button buttonOk;
        public I_GUI_Button buttonCancel;
        public I_GUI_Text titleMessage;
        public I_GUI_ToolBar toolbar;
        public I_GUI_TextField textFieldMessage;
        public GameObject objectWindowMessage;

        public I_GUI_Text titleLogin;
        public I_GUI_Button buttonLogin;
        public I_GUI textButtonLogin;
        public I_GUI_Button buttonCancelLogin;
        public I_GUI_TextField textFieldLogin;
        public I_GUI_TextField textFieldPassword;



        public I_GUI_Text debugMessage;


        public I_GUI_Texture photo;
        public GameObject objectWindowLogin;

        /// <summary>
        /// переменные хранятчя значения вводимое в поля
        /// </summary>
        public string stringLogin, stringPassword, stringMessage;

        public Texture2D[] arrayPhoto;


        public Color startColor;
        public int countDonateToAward;
        public I_GUI_Text textDonateToAward;
        /// <summary>
        /// Seconds the error text stays visible before its hide animation starts.
        /// </summary>
        public float timeLifeDebugMessage = 3f;


        public event DELEGATE_void E_CompletePublish;

        void Awake() {
                i = this;
                // The label's original color is kept so it can return from green when the login
                // button turns off.
                startColor = textButtonLogin.color;
        }

        void Start() {
                GUIFinalWindow.i.E_Victory += NewMessage;
        }



        // Update is called once per frame
        void Update() {
                if( buttonOk.isClickButton() ) {
                        // When SocialPublisher.TestOnVoid accepts the selected toolbar index, the
                        // text goes out at once; otherwise the login window replaces the message
                        // window.
                        if( SocialPublisher.TestOnVoid( toolbar.nowActiveElement ) ) {
                                SocialPublisher.SendMessage( toolbar.nowActiveElement, textFieldMessage.text );
                        } else {
                                StartCoroutine( SwitchWindows( true ) );
                        }
                } else if( buttonCancel.isClickButton() ) {
                        StartCoroutine( HideWindowMessage() );
                        if( E_CompletePublish != null )
                                E_CompletePublish();
                } else {
                        // Only checked on frames without an OK or Cancel click; both fields must
                        // be non-empty.
                        buttonLogin.onGUI = textFieldLogin.text != string.Empty && textFieldPassword.text != string.Empty ;
                        // The label is green only while login is possible and the message window
                        // is hidden, which buttonOk.currentEnable stands for.
                        if( buttonLogin.onGUI && !buttonOk.currentEnable ) {
                                textButtonLogin.color = Color.green;
                        } else  {
                                textButtonLogin.color = startColor;
                        }
                        if( buttonLogin.isClickButton() ) {
                                SocialPublisher.LoginWhithSendMessage( toolbar.nowActiveElement, textFieldMessage.text, textFieldLogin.text, textFieldPassword.text );
                        } else if( buttonCancelLogin.isClickButton() ) {
                                StartCoroutine( SwitchWindows( false ) );
                        }
                }
        }

        void ShowNewMessage( string stringTitle, string message, Texture newPhoto ) {

                photo.texture = newPhoto;
                titleMessage.text = stringTitle;
                textFieldMessage.text = message;
                ShowWindowMessage();
        }

        void ShowWindowMessage() {
                objectWindowMessage.SetEnableInChildren( true );
                objectWindowMessage.PlayAnimateInChildren( true );
        }

        IEnumerator HideWindowMessage() {
                objectWindowMessage.PlayAnimateInChildren( false );
                yield return StartCoroutine( objectWindowMessage.WaintEndGroupAnimation() );
                objectWindowMessage.SetEnableInChildren( false );
        }

        void ShowLoginWindow() {
                textFieldLogin.text = string.Empty;
                textFieldPassword.text = string.Empty;
                // The title names the EnumSocial member whose value equals the toolbar index.
                titleLogin.text = "Login in " + currentTitleWindowLogin;
                objectWindowLogin.SetEnableInChildren( true );
                objectWindowLogin.PlayAnimateInChildren( true );
        }

        IEnumerator HideLoginWindow() {
                objectWindowLogin.PlayAnimateInChildren( false );
                yield return StartCoroutine( objectWindowLogin.WaintEndGroupAnimation());
                objectWindowLogin.SetEnableInChildren( false );

        }

        /// <summary>
        /// Each branch waits for the hide animation to finish before showing the other window, so
        /// the two never animate at once.
        /// </summary>
        IEnumerator SwitchWindows( bool isMessageToLogin ) {
                if( isMessageToLogin ) {
                        yield return StartCoroutine( HideWindowMessage() );
                        ShowLoginWindow();

                } else {
                        yield return StartCoroutine( HideLoginWindow() );
                        // Clears any error text left from a failed attempt before the message
                        // window returns.
                        debugMessage.currentEnable = false;
                        ShowWindowMessage();

                }
        }

        private string currentTitleWindowLogin {
                get {
                        return ((EnumSocial)( toolbar.nowActiveElement ) ).ToString();
                }
        }

        void SuccessPublisher() {
                Debug.Log( "успешное размещение" );

                // если окно с сообщением открыто
                if( buttonOk.currentEnable ) {
                        // Closes whichever window was used for this publish.
                        StartCoroutine( HideWindowMessage() );
                } else {
                        StartCoroutine( HideLoginWindow() );
                }
                if( E_CompletePublish != null )
                        E_CompletePublish();
                Profile.donateMoney += countDonateToAward;
        }

        void FailurePublisher( string textError ) {
                debugMessage.text = textError;
                // If the error text is already visible, only its text changes, so a second hide
                // coroutine is not started.
                if( !debugMessage.currentEnable ) {
                        ShowDebugMessage();
                        StartCoroutine( HideDebugMessage() );
                }
                Debug.Log( "не успешное размещение" );
        }

        IEnumerator HideDebugMessage() {
                // Waits timeLifeDebugMessage seconds (3 by default), then waits for the length of
                // the hide animation before disabling the text.
                yield return StartCoroutine( RealTime.WaintRealTime( timeLifeDebugMessage ) );
                debugMessage.GuiAnimation.PlayAnimateHide();
                yield return StartCoroutine( RealTime.WaintRealTime( debugMessage.GuiAnimation.timeAnimation ) );
                debugMessage.currentEnable = false;
        }

        void ShowDebugMessage() {
                debugMessage.currentEnable = true;
                debugMessage.GuiAnimation.PlayAnimateShow();
        }

        public void NewMessage() {
                int currentLevel = OpenLockManeger.i.currentLevel;
                // currentLevel indexes three arrays, the two translated string arrays and
                // arrayPhoto, so each needs an entry for every level.
                ShowNewMessage( StringsForTranslate.i.titleWindowMelraria[currentLevel], StringsForTranslate.i.messageWindowMelraria[currentLevel], arrayPhoto[currentLevel] );
        }

        /// <summary>
        /// Editor context-menu action that opens the message window with fixed text and the first
        /// photo.
        /// </summary>
        [ContextMenu( "t" )]
        void test() {

                ShowNewMessage( "Поздравляшки", "я открыл новую пушку и очень хочу этим поделится", arrayPhoto[0] );
        }
}
