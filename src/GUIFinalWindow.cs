using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;

[AddComponentMenu("Tower Defence/GUI/GUIFinalWindow")]
public class GUIFinalWindow : MonoBehaviour {
    private static GUIFinalWindow thisComponent;

    /// <summary>
    /// Lazily caches the first GUIFinalWindow in the scene.
    /// </summary>
    public static GUIFinalWindow i {
        get {
            if( thisComponent == null )
                thisComponent = FindObjectOfType( typeof( GUIFinalWindow ) ) as GUIFinalWindow;
                return thisComponent;
        }
    }

    //событие, которое в дальнейшем будет вызвано после победы
    public event DELEGATE_void E_Victory;
    //событие, которое в дальнейшем будет вызвано после поражения
    public event DELEGATE_void E_Defeat;

    //свойство, указывает, чем закончился уровень,
    //true - вы победили, false - вы проиграли
    public bool isVictory = false;
    #region Параметры победы

    //GUI текст, который показывает, что вы получите donate-money при победе в уровне
    public I_GUI_Text textVictoryConvert;
    //контейнер окна победы
    public I_GUI_Texture windowVictory;
    //GUI кнопка продолжить
    public I_GUI_Button buttonContinue;
    //GUI кнопка  переиграть
    public I_GUI_Button buttonRestart;
    //GUI кнопка выход
    public I_GUI_Button buttonExit;

    //GUI текст для вывода мощности защитника
    public I_GUI_Text textDefenderPower;
    //GUI текст для вывода счетчика убитого врага
    public I_GUI_Text textEnemyKilled;
    //GUI текст для вывода времени прохождения уровня
    public I_GUI_Text textTime;

    #endregion

    #region Параметры проигрыша
    //контейнер окна поражения
    public I_GUI_Texture windowDefeat;
    //GUI кнопка повторить
    public I_GUI_Button buttonRestart2;
    //GUI кнопка выход
    public I_GUI_Button buttonExit2;
    //GUI текст для вывода счетчика убитого врага
    public I_GUI_Text textEnemyKilled2;
    //GUI текст для вывода времени прохождения уровня
    public I_GUI_Text textTime2;

    #endregion

    /// <summary>
    /// Переменные, содержащие статичные GUI тексты, которые будут переводится
    /// </summary>
    [Header("Статичные строки для перевода")]
    //GUI текст произнесен перед textDefenderPower
    public I_GUI_Text textForTranslateDefender1;
    // GUI текст произнесен перед textEnemyKilled
    public I_GUI_Text textForTranslateEnemy1;
    // GUI текст произнесен перед textEnemyKilled2
    public I_GUI_Text textForTranslateEnemy2;
    // GUI текст произнесен перед textTime
    public I_GUI_Text textForTranslateTime1;
    // GUI текст произнесен перед textTime2
    public I_GUI_Text textForTranslateTime2;

    #region В скрипте будут автоматически заполняться записимости от статистике уровня
    public string enemyTag = "enemy";
    /// <summary>
    /// Integer division drops the remainder. Example: 259 resource at 10 gives 25 donate money.
    /// </summary>
    public int coefficConvertEnergyIntoDonate = 10;
    /// <summary>
    /// Starting at -1 lets the first victory check run as soon as PauseManager.time passes 0.
    /// </summary>
    float lastTimeTestCompleteLevel = -1;
    string levelTime = string.Empty;
    int killedEnemy = 0;
    float startTime = 0;
    string defenderPower = string.Empty;
    #endregion

    [Serializable]
    enum TypeEndLevel { none, victory, defeat };

    [SerializeField]TypeEndLevel nowTypeEnd = TypeEndLevel.none;

    private void Awake() {

    }

    /// <summary>
    /// Defeat is handled here directly. The victory window opens only when NewGUIMelraria reports
    /// publishing complete.
    /// </summary>
    void OnEnable() {
        E_Defeat += OnDefeat;
        NewGUIMelraria.E_CompletePublish += OnCompletePublish;
        AI_Enemy.EnemyKilled += OnEnemyKilled;
        AvtomaticSpawnSystem.WaveProgramStarted += OnWaveProgramStarted;
    }

    void OnDisable() {
        E_Defeat -= OnDefeat;
        NewGUIMelraria.E_CompletePublish -= OnCompletePublish;
        AI_Enemy.EnemyKilled -= OnEnemyKilled;
        AvtomaticSpawnSystem.WaveProgramStarted -= OnWaveProgramStarted;
    }

    void Update() {
        #region Тестирование на условие выигрываша

        //каждую секунду проверяем уровень на условие победы
        if( PauseManager.time > lastTimeTestCompleteLevel + 1 ) {
            lastTimeTestCompleteLevel = PauseManager.time;
            //если прошло время волны и не чего нового
            //не спавнится и если врагов больше нет - объявляем победу
            if( AvtomaticSpawnSystem.coeffProgress >= 1 && AI_Enemy.listEnemyInScene.Count == 0 ) {
                if( !isVictory ) {
                    CallEventVictory();
                }
            }
        }
        #endregion

        #region Обработка кнопок превращена в имитацию события
        // обработка кнопки Exit
        if( buttonExit.isClickButton() ) {

                // Build index 2 is the exit target for both windows.
                LevelLoader.i.StartLoadLevel( 2 );
                buttonExit.enabled = false;
                StartCoroutine( PlayAnimationHide() );
        } else if( buttonRestart.isClickButton() ) {
            LevelLoader.i.StartLoadLevel( Application.loadedLevel );
            buttonRestart.enabled = false;
            StartCoroutine( PlayAnimationHide() );
        } else if( buttonContinue.isClickButton() ) {
            // Continue loads the next build index.
            LevelLoader.i.StartLoadLevel( Application.loadedLevel + 1 );
            buttonContinue.enabled = false;
            StartCoroutine( PlayAnimationHide() );
        } else if( buttonExit2.isClickButton() ) {
            LevelLoader.i.StartLoadLevel( 2 );
            buttonExit2.enabled = false;
            StartCoroutine( PlayAnimationHide() );
        } else if( buttonRestart2.isClickButton() ) {
            LevelLoader.i.StartLoadLevel( Application.loadedLevel );
            buttonRestart2.enabled = false;
            StartCoroutine( PlayAnimationHide() );
        }
        #endregion
    }

    void OnDestroy() {

    }

    #region Конец уровня

    //метод вызывает все функции подписанные на событие E_Victory
    public void CallEventVictory() {
        if( E_Victory != null ) {
            E_Victory();
        }
        // Set after the handlers run. Any value other than victory makes PlayAnimationHide hide
        // the defeat window.
        nowTypeEnd = TypeEndLevel.victory;
        isVictory = true;
    }

    //метод вызывает все функции подписанные на сбытие E_Defeat
    public void CallEventDefeat() {
        if( E_Defeat != null ) {
            E_Defeat();
        }
        nowTypeEnd = TypeEndLevel.defeat;
    }

    /// <summary>
    /// Statistics are captured before the window opens because ShowWindowDefeat reads them.
    /// </summary>
    void OnDefeat() {
        Debug.Log( "уровень не пройден" );
        //ставим игру на паузу
        PauseManager.IsPaused = true;
        SaveStatistic();
        //фактически прячем GUIGame
        StartCoroutine( GameMenu.i.HideGameGUI() );
        //показываем окно 
        ShowWindowDefeat();
    }

    IEnumerator PlayAnimationHide() {
        if( nowTypeEnd == TypeEndLevel.victory ) {
            windowVictory.gameObject.PlayAnimateInChildren( false );
            yield return StartCoroutine( windowVictory.gameObject.WaintEndGroupAnimation() );
            windowVictory.gameObject.SetEnableInChildren( false );
        } else {
            windowDefeat.gameObject.PlayAnimateInChildren( false );
            yield return StartCoroutine( windowDefeat.gameObject.WaintEndGroupAnimation() );
            windowDefeat.gameObject.SetEnableInChildren( false );
        }
    }

    #endregion

    #region Окно победы/поражения

    //вывод окна победы на экран
    void ShowWindowVictory() {
        Debug.Log( "уровень пройден" );

        windowVictory.gameObject.SetEnableInChildren( true );
        windowVictory.gameObject.PlayAnimateInChildren( true );
        // Only the first completion unlocks, marks the level complete, advances progress and pays
        // donate money. Repeats hide the award text.
        if( OpenLockManeger.i.nowLevel.isWasCompleted ) {
            Debug.Log( "уровень ранее был пройден" );
            textVictoryConvert.enabled = false;
        } else {
            Debug.Log( "уровень ранее не был пройден" );
            OpenLockManeger.UnlockLevel();
            OpenLockManeger.SetCompleteLevel();
            // On the last build index the saved progress is not advanced.
            if( Application.loadedLevel != Application.levelCount - 1 ) {
                Profile.levelProgress = Application.loadedLevel + 1;
            } else {
                Debug.Log( "Game Over" );

            }

            int addDonateMoney = Money.i._availableResource / coefficConvertEnergyIntoDonate;
            Profile.donateMoney += addDonateMoney;
            textVictoryConvert.text = string.Format( StringsForTranslate.i.youGet_Count_DonateMoney, addDonateMoney );
        }
        UpdateStatisticInGUI( true );
    }

    //вывод окна проигрыша на экран
    void ShowWindowDefeat() {
        UpdateStatisticInGUI( false );
        windowDefeat.gameObject.SetEnableInChildren( true );
        windowDefeat.gameObject.PlayAnimateInChildren( true );
    }

    /// <summary>
    /// Statistics are saved first so the victory window shows the finished values.
    /// </summary>
    void OnCompletePublish() {
        SaveStatistic();
        ShowWindowVictory();
    }

    #endregion

    #region Метод собирает статистику
    void SaveStatistic() {
        defenderPower = DefenderObject.power.ToString() + "%";
        // A startTime of 0 means no wave program has started, and the time shows as "0.0".
        // Example: 125 seconds gives 2 min 5 sec.
        if( startTime > 0 ) {
            float totalSecond = PauseManager.time - startTime;
            int min = (int)( totalSecond / 60f );
            int sec = (int)( totalSecond - min * 60 );
            levelTime = string.Format( "{0}{1} {2}{3}", min, StringsForTranslate.i.min, sec, StringsForTranslate.i.sec );
        } else {
            levelTime = string.Format( "{0}.{1}", 0, 0 );
        }
        Debug.Log( string.Format( "Сохранение статистики игры. Убито {0}, время {1}, мощность {2}", killedEnemy, levelTime, defenderPower ) );
    }

    void UpdateStatisticInGUI( bool isVictory ) {
        if( isVictory ) {
            textDefenderPower.text = defenderPower;
            textEnemyKilled.text = killedEnemy.ToString();
            textTime.text = levelTime;
        } else {
            textEnemyKilled2.text = killedEnemy.ToString();
            textTime2.text = levelTime;
        }
    }

    void OnEnemyKilled() {
        // Kills are not counted while the wiki is visible.
        if( !BaseContent.i.isVisableWiki ) {
            killedEnemy++;
        }
    }

    void OnWaveProgramStarted() {
        // Each wave program start resets the clock and all counters.
        startTime = PauseManager.time;
        killedEnemy = 0;
        defenderPower = string.Empty;
        levelTime = string.Empty;
    }

    #endregion


}
