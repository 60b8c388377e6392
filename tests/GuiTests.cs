/*
 * Tests the GUI elements from end to end. Each test clears the scene with Harness.Empty, builds
 * elements through Element, lets time pass with Harness.Wait and feeds input through Commands or
 * the Touch helper. It then checks pixel rects, click counts, colours or the draw calls that
 * Harness.Screen lists. Rect values are percent of the screen's shorter side, 720 on a 1280x720
 * screen. So a rect of 20 x 10 pinned top-left covers 144 x 72 pixels, and its centre (72, 36) is
 * where most clicks land. DigGUI elements are not components, so their tests call those elements'
 * methods directly or draw them through OnGui.
 */
using UnityEngine;
using Xunit;

public class GuiTests
{
    // Made inactive, so that its fields (styles, textures) are set before Awake and OnEnable.
    static T Element<T>(Rect rect, TypePivot pivot, System.Action<T> setup = null) where T : I_GUI
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        T gui = go.AddComponent<T>();
        // rect and typePivot are set before setup runs, so a setup action may still override them;
        // a null setup leaves them as given.
        gui.rect = rect;
        gui.typePivot = pivot;
        if (setup != null) setup(gui);
        // Reactivating is the step that starts the component's own lifecycle, now with every field
        // in place; the same component is returned for the test to drive.
        go.SetActive(true);
        return gui;
    }

    // Draws DigGUI elements, which are no components, in the frame's GUI pass.
    class OnGui : MonoBehaviour
    {
        public System.Action draw;
        /// <summary>
        /// draw has to be assigned before the first GUI pass, since it is called without a null
        /// check.
        /// </summary>
        void OnGUI() { draw(); }
    }

    static void Touch(float x, float y, TouchPhase phase, float deltaY = 0)
    {
        // Replaces all current touches with this single one; y is flipped against a 720-high
        // screen, so callers count from the top and Touch(50, 30) lands at (50, 690). Only deltaY
        // is passed as movement.
        PlayerInput.touches = new[] { new Touch { position = new Vector2(x, 720 - y), deltaPosition = new Vector2(0, deltaY), phase = phase } };
        // One 0.02 s step lets the frame see the new touch before the caller reads it.
        Harness.Wait(0.02f);
    }

    [Fact]
    public void PivotPlacesTheElementInPercentOfTheShorterSide()
    {
        Harness.Empty();
        I_GUI centre = Element<I_GUI>(new Rect(10, 0, 20, 10), TypePivot.middleCenter);
        I_GUI corner = Element<I_GUI>(new Rect(0, 0, 20, 10), TypePivot.bottomRight);
        I_GUI free = Element<I_GUI>(new Rect(50, 25, 50, 25), TypePivot.free, g => g.parent = corner);
        Harness.Wait(0.1f);
        // 1280x720: the base is 720x720, so 20% x 10% is 144 x 72 pixels.
        Assert.Equal(new Rect(640 - 72 + 72, 360 - 36, 144, 72), centre.resultRectPixel);
        // A bottom-right pivot with x and y of 0 puts the element flush against the screen's
        // bottom-right corner.
        Assert.Equal(new Rect(1280 - 144, 720 - 72, 144, 72), corner.resultRectPixel);
        // A child's base is its parent's shorter side (72), counted once from the parent's corner.
        Assert.Equal(new Rect(1280 - 144 + 36, 720 - 72 + 18, 36, 18), free.resultRectPixel);
    }

    [Fact]
    public void ButtonClicksOnlyOnAReleaseAfterAPressInside()
    {
        Harness.Empty();
        I_GUI_Button button = Element<I_GUI_Button>(new Rect(0, 0, 20, 10), TypePivot.topLeft);
        int clicks = 0;
        button.E_Click += () => clicks++;
        Harness.Wait(0.1f);
        // (50, 30) lies inside the 144 x 72 button at the top-left, so a press and release there
        // give one click.
        Commands.Click(50, 30);
        Assert.Equal(1, clicks);
        // Pressing outside at (600, 600) and releasing inside must not count as a click.
        Commands.Drag(600, 600, 50, 30);
        Assert.Equal(1, clicks);
        // A press and release that are both outside leave the count unchanged.
        Commands.Click(600, 600);
        Assert.Equal(1, clicks);
    }

    [Fact]
    public void ADeactivatedButtonOrToggleNoLongerCoversTheButtonBehind()
    {
        Harness.Empty();
        I_GUI_Button back = Element<I_GUI_Button>(new Rect(0, 0, 20, 10), TypePivot.topLeft);
        int clicks = 0;
        back.E_Click += () => clicks++;
        // Both covering elements get depth 0 and a style of their own, and they take the same
        // place as the button behind them.
        I_GUI front = Element<I_GUI_ButtonTouch>(new Rect(0, 0, 20, 10), TypePivot.topLeft, b => { b.depth = 0; b.my_Style = new I_GUI_ButtonTouch.Style(); });
        I_GUI toggle = Element<I_GUI_Toggle>(new Rect(0, 0, 20, 10), TypePivot.topLeft, t => { t.depth = 0; t.my_Style = new I_GUI_Toggle.Style(); });
        Harness.Wait(0.1f);
        front.gameObject.SetActive(false);
        toggle.gameObject.SetActive(false);
        // With both covering elements deactivated, the click must reach the back button.
        Commands.Click(50, 30);
        Assert.Equal(1, clicks);
        Harness.NoErrors();
    }

    [Fact]
    public void AToggleThatIsOnFallsBackToItsFirstTexture()
    {
        Harness.Empty();
        // Only normalTexture is given, so an on toggle must still draw the texture named Normal.
        Element<I_GUI_Toggle>(new Rect(0, 0, 20, 10), TypePivot.topLeft, t => { t.my_Style = new I_GUI_Toggle.Style { normalTexture = Scenes.Tex("Normal") }; t.isToggleState = true; });
        Harness.Wait(0.1f);
        Assert.NotNull(Harness.Find("Normal"));
    }

    [Fact]
    public void SliderFillIsTheValuesShareOfItsRange()
    {
        Harness.Empty();
        I_GUI_HSlider slider = Element<I_GUI_HSlider>(new Rect(0, 0, 40, 5), TypePivot.topLeft, s =>
        {
            s.texture = s.texture2 = Scenes.Tex("Slider");
            // The thumb is built and activated inside setup, so it already exists when the slider
            // itself becomes active.
            s.thumb = Element<I_GUI_Button>(new Rect(0, 0, 3, 6), TypePivot.topLeft);
            s.minValue = 1;
            s.maxValue = 3;
            // A value of 2 in the range 1 to 3 gives (2 - 1) / (3 - 1) = 0.5, checked to three
            // decimals.
            s.value = 2;
        });
        Harness.Wait(0.1f);
        Assert.Equal(0.5f, slider.coefficientProgress, 3);
    }

    [Fact]
    public void AnimatedButtonShowsOnlyFramesOfItsAtlas()
    {
        Harness.Empty();
        // Three by two tiles at 50 frames a second change tile every 0.02 s, so the 12 steps below
        // pass through the six tiles twice.
        I_GUI_ButtonTouch.Style style = new I_GUI_ButtonTouch.Style { uvTileX = 3, uvTileY = 2, framesPerSecond = 50 };
        for (int frame = 0; frame < 12; frame++)
        {
            // With two rows of tiles, the row offset of a tile is 0 or 0.5, so any other y would
            // lie outside the atlas.
            Assert.InRange(style.CurrentRect.y, 0f, 0.5f);
            Harness.Wait(0.02f);
        }
    }

    [Fact]
    public void AHalfTransparentMouseButtonFadesWithinItsAlpha()
    {
        Harness.Empty();
        Element<I_GUI_Button_For_Mouse>(new Rect(0, 0, 20, 10), TypePivot.topLeft, b =>
        {
            b.my_Style = new I_GUI_Button_For_Mouse.Style { normalTexture = Scenes.Tex("Normal"), hoverTexture = Scenes.Tex("Hover") };
            b.useSmoothingChangeState = true;
            b.timeSmoothingState = 10;
            b.color = new Color(1, 1, 1, 0.5f);
        });
        Harness.Wait(0.1f);
        // The click puts the pointer over the button, which brings in the Hover texture while the
        // slow state change is still going on.
        Commands.Click(50, 30);
        Assert.NotNull(Harness.Find("Hover"));
        // Every item drawn in the last frame must keep its alpha within the element's own 0.5.
        Assert.All(GUIFrame.LastFrame, i => Assert.InRange(i.color.a, 0f, 0.5f));
    }

    [Fact]
    public void AnimationFadesInAndTheGroupWaitEnds()
    {
        Harness.Empty();
        I_GUI gui = Element<I_GUI>(new Rect(0, 0, 20, 10), TypePivot.topLeft);
        I_GUI_Animation animation = gui.gameObject.AddComponent<I_GUI_Animation>();
        animation.useAnimationColor = true;
        animation.timeAnimation = 0.5f;
        animation.PlayAnimateShow();
        bool ended = false;
        // The coroutine sets ended only once the group's animation wait has finished.
        gui.StartCoroutine(Wait(gui.gameObject, () => ended = true));
        // At 0.2 s of a 0.5 s fade, the animation is still running and the alpha is between its
        // ends.
        Harness.Wait(0.2f);
        Assert.True(animation.isPlaying);
        Assert.InRange(gui.color.a, 0.05f, 0.95f);
        // By 0.7 s in all, the fade has finished at full alpha, and the group wait has returned.
        Harness.Wait(0.5f);
        Assert.False(animation.isPlaying);
        Assert.Equal(1f, gui.color.a);
        Assert.True(ended);
    }

    [Fact]
    public void AnimationReplayedStartsForwards_WithoutAnElementNothingPlays()
    {
        Harness.Empty();
        I_GUI gui = Element<I_GUI>(new Rect(0, 0, 20, 10), TypePivot.topLeft);
        I_GUI_Animation animation = gui.gameObject.AddComponent<I_GUI_Animation>();
        animation.useAnimationColor = true;
        animation.typePlay = TypePlayGUIAnimation.pingPong;
        animation.timeAnimation = 0.5f;
        animation.PlayAnimateShow();
        // 0.7 s runs past the 0.5 s of one pass, so the ping-pong is well on its way back when it
        // is played again.
        Harness.Wait(0.7f);
        animation.PlayAnimateShow();
        Harness.Wait(0.1f);
        // 0.1 s after replaying, the alpha is still low, so the replay has started the fade in
        // again and not gone on with the return.
        Assert.InRange(gui.color.a, 0f, 0.5f);

        // This object has no GUI element, so showing it must neither play nor fail.
        I_GUI_Animation alone = new GameObject("alone").AddComponent<I_GUI_Animation>();
        alone.useAnimationColor = true;
        alone.PlayAnimateShow();
        Harness.Wait(0.1f);
        Assert.False(alone.isPlaying);
        Harness.NoErrors();
    }

    [Fact]
    public void LabelFitsItsTextOnlyWhileEnabled_WithoutAFontItKeepsItsRect()
    {
        Harness.Empty();
        I_GUI parent = Element<I_GUI>(new Rect(0, 0, 50, 50), TypePivot.topLeft);
        I_GUI_Text label = Element<I_GUI_Text>(new Rect(0, 0, 1, 1), TypePivot.topLeft, t => { t.parent = parent; t.font = new Font(); });
        Harness.Wait(0.1f);
        // With a font, the label changes its width to fit its text, so it no longer keeps the
        // given 1.
        Assert.NotEqual(1f, label.rect.width);
        label.enabled = false;
        label.SetSize(1, 1);
        // Moving the parent triggers a new layout, which the disabled label must not use to fit
        // its text again.
        parent.rect.x = 10;
        Harness.Wait(0.1f);
        Assert.Equal(1f, label.rect.width);

        I_GUI_Text fontless = Element<I_GUI_Text>(new Rect(0, 0, 30, 5), TypePivot.topLeft);
        Harness.Wait(0.1f);
        // Without a font, the label keeps its 30-percent width.
        Assert.Equal(30f, fontless.rect.width);
        Harness.NoErrors();
    }

    [Fact]
    public void ProgressBarKeepsItsTexturesAspect_AVerticalCentreFillIsCentred()
    {
        Harness.Empty();
        Element<I_GUI_ProgressBar>(new Rect(0, 0, 10, 10), TypePivot.topLeft, b =>
        {
            // Both textures are 96 x 64, an aspect of 1.5 that the bar must keep.
            b.texture = new Texture2D(96, 64) { name = "Back" };
            b.texture2 = new Texture2D(96, 64) { name = "Fill" };
            b.typeDirectionMoveProgress = I_GUI_ProgressBar.TypeDirectionMoveProgress.centrVertical;
        });
        Harness.Wait(0.1f);
        // size 10 of 720 is 72 pixels high, and 1.5 times that wide; the half fill sits in the middle.
        Assert.Contains("DrawTexture 0 0 108x72 [Back]", Harness.Screen());
        // A fill 36 of 72 pixels high that is centred vertically starts at (72 - 36) / 2 = 18.
        Assert.Contains("DrawTextureWithTexCoords 0 18 108x36 [Fill]", Harness.Screen());
    }

    [Fact]
    public void DigGuiTouchesHitWhereTheElementIsDrawn()
    {
        Harness.Empty();
        // Near the top of the screen, where a touch, counted from the bottom, has a high y.
        DigGUI.Button button = new DigGUI.Button();
        button.rect = new Rect(0, 0, 20, 10);
        // The result rect has to be computed before touches can be tested against it.
        button.AvtoUpdateResultRect();
        int clicks = 0;
        button.onClickDelegat += () => clicks++;
        Touch(50, 30, TouchPhase.Began);
        button.AvtoDetectedEvent();
        Touch(50, 30, TouchPhase.Ended);
        // A Began followed by an Ended at the same point counts as one click; each phase needs its
        // own AvtoDetectedEvent call.
        button.AvtoDetectedEvent();
        Assert.Equal(1, clicks);

        DigGUI.ScrollView view = new DigGUI.ScrollView();
        view.rect = new Rect(0, 0, 50, 50);
        view.viewRect = new Rect(0, 0, 200, 200);
        view.nameStyleScrollView = "";
        // A touch that moves 10 upwards inside the view, measured in touch coordinates, scrolls
        // the target by -10 in y.
        Touch(100, 100, TouchPhase.Moved, 10);
        view.Begin();
        // Begin and End have to come in pairs, with the drag taken into account between them.
        view.End();
        Assert.Equal(-10f, view.targetScrollPosition.y);
    }

    [Fact]
    public void DigGuiBarKeepsItsTexturesAspect_TextFitsItsGlyphs()
    {
        Harness.Empty();
        DigGUI.ProgressBar bar = new DigGUI.ProgressBar();
        bar.BackTexture = new Texture2D(96, 64) { name = "Back" };
        bar.texture = new Texture2D(96, 64) { name = "Fill" };
        bar.typeDirectionMoveProgress = DigGUI.ProgressBar.TypeDirectionMoveProgress.down;
        DigGUI.Text text = new DigGUI.Text();
        text.text = "ab";
        text.styleText = new GUIStyle();
        text.styleText.font = new Font();
        // Both DigGUI items are drawn each frame from OnGui's GUI pass, which Harness.Screen
        // records.
        new GameObject("gui").AddComponent<OnGui>().draw = () => { bar.Draw(); text.Draw(); };
        Harness.Wait(0.1f);
        // size 10 of 720 is 72 pixels high; the back is 1.5 times as wide, the fill half of 72/1.5 down.
        Assert.Contains("DrawTextureWithTexCoords 0 0 108x72 [Back]", Harness.Screen());
        Assert.Contains("DrawTextureWithTexCoords 0 0 72x24 [Fill]", Harness.Screen());
        // Font size 14 (20 per mille of 720): two glyphs 7 wide and 14 high.
        Assert.Contains("Label 0 0 14x14 \"ab\"", Harness.Screen());
    }

    [Fact]
    public void BuyElephant_OkClosesTheWindowReopenedBeforeTheAnswerIsReset()
    {
        Harness.Empty();
        Rect place = new Rect(0, 0, 20, 10);
        BuyElephant elephant = new GameObject("BuyElephant").AddComponent<BuyElephant>();
        elephant.window = Element<I_GUI_Texture>(place, TypePivot.topLeft);
        elephant.buttonOk = Element<I_GUI_Button>(place, TypePivot.topLeft);
        // Making Ok a child of the window ties it to the window; both take the same place at the
        // top-left, centred at (72, 36).
        elephant.buttonOk.transform.parent = elephant.window.transform;
        elephant.buttonBuy = Element<I_GUI_Button>(place, TypePivot.topLeft);
        // The other button sits 40 percent to the right, so its centre is at (288 + 72, 36) =
        // (360, 36). Its object also serves as windowMain.
        I_GUI_ButtonTouch not = Element<I_GUI_ButtonTouch>(new Rect(40, 0, 20, 10), TypePivot.topLeft);
        not.my_Style = new I_GUI_ButtonTouch.Style();
        elephant.buttonNot = not;
        elephant.windowMain = not.gameObject;
        elephant.textField = Element<I_GUI_TextField>(place, TypePivot.topLeft);
        elephant.textQwestion = Element<I_GUI_Text>(place, TypePivot.topLeft);
        Harness.Wait(0.1f);
        // Clicks the button at (360, 36), then Ok at (72, 36), which must close the window.
        Commands.Click(360, 36);
        Commands.Click(72, 36);
        Assert.False(elephant.window.enabled);
        Commands.Click(360, 36);
        // The window is opened again and 2.5 s pass; Ok must close it again even though its answer
        // was not yet reset when it reopened.
        Harness.Wait(2.5f);
        Commands.Click(72, 36);
        Assert.False(elephant.window.enabled);
    }

    static System.Collections.IEnumerator Wait(GameObject group, System.Action done)
    {
        // Yields whatever WaintEndGroupAnimation returns for the group, so done runs only after
        // that wait ends.
        yield return group.WaintEndGroupAnimation();
        done();
    }
}
