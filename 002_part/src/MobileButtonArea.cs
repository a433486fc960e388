/*
 * Turns raw touches into per-frame button flags for a touchscreen layout and keeps the on-screen
 * button art in step with game state. Start places the interact panel and the button group from
 * aspect-ratio defaults, which saved PlayerPrefs values can override. Update first clears the
 * flags, then sends each touch to one of three layouts by screen fraction: the menu triangle
 * panel, the weapon wheel, or the gameplay buttons. It then derives release and shield rules and
 * shows or hides panels and icons. LateUpdate sets button labels and toggles HUD pieces, so
 * Update's hit tests see the interact image state left by the previous frame's LateUpdate.
 */
using UnityEngine;
using UnityEngine.UI;

public class MobileButtonArea : MonoBehaviour
{
    public Hero hero;
    public MobileMovementArea movementArea;
    public Text shieldText;
    public Text jumpTextComponent;
    /// <summary>
    /// Flag pairs follow one pattern: the plain flag is true on any frame a touch is in that
    /// region, and the matching Down flag is true only on the frame the touch began. Update clears
    /// both at the start of every frame.
    /// </summary>
    public bool jump;
    public bool jumpDown;
    public bool attack;
    public bool attackDown;
    public bool attackUp;
    /// <summary>
    /// Unlike the other flags, shield is not cleared each frame. It acts as a toggle that a began
    /// touch flips, and it persists until a second tap or an attack press clears it.
    /// </summary>
    public bool shield;
    public bool shieldDown;
    public bool shieldUp;
    public bool interact;
    public bool interactDown;
    public bool nextItemDown;
    public GameObject panel;
    public Image top;
    public Image bottomLeft;
    public Image bottomRight;
    public Text bottomLeftText;
    public RectTransform interactPanel;
    public Image interactImage;
    public GameObject iconsContainer;
    public Image changeItemIcon;
    public Text pauseText;
    public Image inventoryIcon;
    public Image wheelIcon;
    public Image wheelIconGlow;
    public GameObject trianglePanel;
    public Image triangleUpImage;
    public Image triangleDownImage;
    /// <summary>
    /// Each triangle flag follows the same held/began split as the other flags; the _Down suffix
    /// marks the began-this-frame variant.
    /// </summary>
    public bool triangleUp;
    public bool triangleUp_Down;
    public bool triangleDown;
    public bool triangleDown_Down;
    public Image escapeImage;
    public bool escape;
    public bool escapeDown;
    public Image confirmImage;
    public bool confirm;
    public bool confirmDown;
    public bool showInventory;
    public bool showInventoryDown;
    public bool pause;
    public bool pauseDown;
    public bool wheel;
    public bool wheelDown;
    public bool highScoreLeftDown;
    public bool highScoreRightDown;
    public GameObject youAcquiredAnItem;
    /// <summary>
    /// Both hint flags are set to true in Start. Nothing in this class reads or clears them.
    /// </summary>
    public bool needToShowHowToSwitchItems;
    public GameObject youAcquiredAGarment;
    public bool needToShowHowToOpenInventory;
    public GameObject massiveGuiButtonsContainer;
    public GameObject massiveGuiCancelObject;
    public Text massiveGuiCancelText;
    public GameObject massiveGuiConfirmObject;
    public Text massiveGuiConfirmText;
    /// <summary>
    /// Set in Start when height divided by width is at least 0.7. For example, 1024x768 gives 0.75
    /// (true) and 1920x1080 gives 0.5625 (false).
    /// </summary>
    public bool screenIsFourThree;
    /// <summary>
    /// These three are fractions of the screen (0 to 1). They are used both as anchor positions in
    /// Start and as hit-test thresholds in Update, so the drawn buttons and their touch areas stay
    /// aligned.
    /// </summary>
    public float interactButtonVerticalPercentage;
    public float buttonGroupVerticalPercentage;
    public float buttonsHorizontalPercentage;
    public MobileButtonPositionEditor mobileButtonPositionEditor;

    public void DisableGameObjects()
    {
        // Leaves the triangle panel, the icons, the button panel and the interact image all
        // inactive. Update and LateUpdate later turn them back on as game state calls for.
        trianglePanel.SetActive(true);
        trianglePanel.SetActive(false);
        iconsContainer.SetActive(false);
        panel.SetActive(false);
        interactImage.gameObject.SetActive(false);
    }

    public void Start()
    {
        // The label comes from LanguageManager under a key, not from a hard-coded string.
        jumpTextComponent.text = LanguageManager.GetString("Touchscreen_Jump");
        // Defaults for wide screens. The 4:3 branch below lowers both vertical values, and the
        // PlayerPrefs keys that follow take precedence over either set.
        interactButtonVerticalPercentage = 0.666f;
        buttonGroupVerticalPercentage = 0.333f;
        buttonsHorizontalPercentage = 0.85f;
        if(Screen.height * 1f / (Screen.width * 1f) >= 0.7f)
        {
            screenIsFourThree = true;
            interactButtonVerticalPercentage = 0.58f;
            buttonGroupVerticalPercentage = 0.29f;
            // The movement slider's y position is a fixed share of the screen height in pixels:
            // 25% on tall screens and 33.3% on wide ones. For example, 1080 high gives 360 on a
            // wide screen.
            Vector2 mtPos = movementArea.movementTrianglesSlider.anchoredPosition;
            mtPos.y = Screen.height * 0.25f;
            movementArea.movementTrianglesSlider.anchoredPosition = mtPos;
        }
        else
        {
            screenIsFourThree = false;
            Vector2 mtPos = movementArea.movementTrianglesSlider.anchoredPosition;
            mtPos.y = Screen.height * 0.333f;
            movementArea.movementTrianglesSlider.anchoredPosition = mtPos;
        }
        // Saved positions, presumably written elsewhere under these keys, replace the computed
        // defaults one value at a time. A missing key leaves that default in place.
        if(PlayerPrefs.HasKey("MobileInteractButtonVerticalPercentage"))
        {
            interactButtonVerticalPercentage = PlayerPrefs.GetFloat("MobileInteractButtonVerticalPercentage");
        }
        if(PlayerPrefs.HasKey("MobileButtonGroupVerticalPercentage"))
        {
            buttonGroupVerticalPercentage = PlayerPrefs.GetFloat("MobileButtonGroupVerticalPercentage");
        }
        if(PlayerPrefs.HasKey("MobileButtonsHorizontalPercentage"))
        {
            buttonsHorizontalPercentage = PlayerPrefs.GetFloat("MobileButtonsHorizontalPercentage");
        }
        // Setting anchorMin and anchorMax to the same y collapses the vertical anchors to one
        // screen fraction, so the panel sits at that height regardless of resolution.
        Vector2 interactMin = interactPanel.anchorMin;
        interactMin.y = interactButtonVerticalPercentage;
        interactPanel.anchorMin = interactMin;
        Vector2 interactMax = interactPanel.anchorMax;
        interactMax.y = interactButtonVerticalPercentage;
        interactPanel.anchorMax = interactMax;

        // The x anchors are collapsed the same way to buttonsHorizontalPercentage. A default of
        // 0.85 places the panel at 85% of the screen width.
        Vector2 interactMinX = interactPanel.anchorMin;
        interactMinX.x = buttonsHorizontalPercentage;
        interactPanel.anchorMin = interactMinX;
        Vector2 interactMaxX = interactPanel.anchorMax;
        interactMaxX.x = buttonsHorizontalPercentage;
        interactPanel.anchorMax = interactMaxX;

        // The button group gets the same treatment as the interact panel. It uses the group's
        // vertical fraction but shares the horizontal one.
        Vector2 panelMin = panel.GetComponent<RectTransform>().anchorMin;
        panelMin.y = buttonGroupVerticalPercentage;
        panel.GetComponent<RectTransform>().anchorMin = panelMin;
        Vector2 panelMax = panel.GetComponent<RectTransform>().anchorMax;
        panelMax.y = buttonGroupVerticalPercentage;
        panel.GetComponent<RectTransform>().anchorMax = panelMax;

        Vector2 panelMinX = panel.GetComponent<RectTransform>().anchorMin;
        panelMinX.x = buttonsHorizontalPercentage;
        panel.GetComponent<RectTransform>().anchorMin = panelMinX;
        Vector2 panelMaxX = panel.GetComponent<RectTransform>().anchorMax;
        panelMaxX.x = buttonsHorizontalPercentage;
        panel.GetComponent<RectTransform>().anchorMax = panelMaxX;

        // The weapon wheel texts are enlarged to a fixed size for touch play.
        hero.ui.weaponWheel.normalModeText.fontSize = 32;
        hero.ui.weaponWheel.editModeText.fontSize = 32;

        needToShowHowToSwitchItems = true;
        needToShowHowToOpenInventory = true;
        // The interact image's parent is activated here, but the image itself is still toggled
        // separately in LateUpdate to match the interaction text.
        interactImage.transform.parent.gameObject.SetActive(true);
        panel.SetActive(true);
    }

    /// <summary>
    /// Returns true as soon as any touch is in the Began phase this frame, and false when there are
    /// no touches. It is static, so it does not depend on any instance's state.
    /// </summary>
    public static bool AnyTouchDown()
    {
        bool ret = false;
        if(Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                if(touch.phase == TouchPhase.Began)
                {
                    ret = true;
                    break;
                }
            }
        }
        return ret;
    }

    public void Update()
    {
        // The attack value is captured before the reset so that attackUp can be derived after the
        // touch loop as "held last frame, not held now".
        bool prevAttackPressed = attack;
        jump = false;
        jumpDown = false;
        attack = false;
        attackDown = false;
        attackUp = false;
        shieldDown = false;
        shieldUp = false;
        interact = false;
        interactDown = false;
        nextItemDown = false;
        triangleUp = false;
        triangleUp_Down = false;
        triangleDown = false;
        triangleDown_Down = false;
        escape = false;
        escapeDown = false;
        confirm = false;
        confirmDown = false;
        showInventory = false;
        showInventoryDown = false;
        pause = false;
        pauseDown = false;
        wheel = false;
        wheelDown = false;
        highScoreLeftDown = false;
        highScoreRightDown = false;

        // Moves this object's transform to the world point at 85% width and 33% height of the
        // screen each frame. This depends on Camera.main existing.
        transform.position = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width * 0.85f, Screen.height * 0.33f));

        // The triangle panel follows the menu. It is shown once the menu is active and not sliding
        // in either direction. It is hidden when the menu is inactive or sliding down. While the
        // menu slides up, the panel is left as it was.
        if(hero.ui.massiveGui.gameObject.activeSelf && trianglePanel.activeSelf == false && !hero.ui.massiveGui.slidingDown && !hero.ui.massiveGui.slidingUp)
        {
            trianglePanel.SetActive(true);
        }
        else if(!hero.ui.massiveGui.gameObject.activeSelf || hero.ui.massiveGui.slidingDown)
        {
            if(trianglePanel.activeSelf)
            {
                trianglePanel.SetActive(false);
            }
        }

        // The touch loop ORs results across all touches, because every flag was cleared above.
        // Later touches can still overwrite a Down flag with false when they are in the Moved or
        // Stationary phase.
        if(Input.touchCount > 0)
        {
            // This stays false, and GetBottomAreaTopPoint does not use the value anyway.
            bool platformIsIphoneX = false;
            foreach (Touch touch in Input.touches)
            {
                Vector2 touchPosition = touch.position;
                // A negative x is mirrored across the screen width. For example, x = -100 on a
                // 1920-wide screen becomes 100, then |100 - 1920| = 1820.
                if(touchPosition.x < 0)
                {
                    touchPosition.x = touchPosition.x * -1f;
                    touchPosition.x = Mathf.Abs(touchPosition.x - Screen.width);
                }

                // Screen y grows upward. Began touches at or above 50 pixels below the bottom of
                // the kittens rect pick left or right by the rect's center x. A touch exactly on
                // the center sets neither flag.
                if(hero.ui.highScoresGUI.gameObject.activeSelf && touch.phase == TouchPhase.Began)
                {
                    Rect highScoresRect = hero.ui.highScoresGUI.kittens.GetScreenRect();
                    if(touchPosition.y >= highScoresRect.yMin - 50f)
                    {
                        if(touchPosition.x < highScoresRect.center.x)
                        {
                            highScoreLeftDown = true;
                        }
                        else if(touchPosition.x > highScoresRect.center.x)
                        {
                            highScoreRightDown = true;
                        }
                    }
                    else if(hero.ui.highScoresGUI.mobileQuickRestart.activeSelf && touchPosition.y <= Screen.height * 0.333f)
                    {
                        if(touchPosition.x < Screen.width * 0.5f)
                        {
                            hero.ui.youHaveDied.mobileDoReturnHome = true;
                        }
                        else if(touchPosition.x >= Screen.width * 0.5f)
                        {
                            hero.ui.youHaveDied.mobileDoQuickRestart = true;
                        }
                    }
                }

                // The three layouts are tried in a fixed priority: the menu triangle panel first,
                // then the weapon wheel, then the gameplay buttons. Each touch is handled by
                // exactly one of them.
                if (trianglePanel.activeSelf)
                {
                    float bottomAreaTopPoint = GetBottomAreaTopPoint(platformIsIphoneX);
                    // Escape is the bottom strip between 16.7% and 50% of the width. On a
                    // 1920x1080 screen that is x 320.6 to 960 with y at or below 108.
                    if(touchPosition.y <= bottomAreaTopPoint && touchPosition.x >= Screen.width * 0.167f && touchPosition.x <= Screen.width * 0.5f)
                    {
                        if(touch.phase == TouchPhase.Began)
                        {
                            escapeDown = true;
                            escape = true;
                        }
                        else if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                        {
                            escapeDown = false;
                            escape = true;
                        }
                    }
                    else
                    {
                        // Active menu items are hit-tested in list order, and the first whose
                        // background contains the touch wins. Only a began touch selects the item
                        // and plays the up/down sound, so dragging across items does not change
                        // the selection.
                        MassiveGuiPanelItem touchInRectFound = null;
                        foreach (MassiveGuiPanelItem currentItem in hero.ui.massiveGui.currentCategory.items)
                        {
                            if(currentItem.gameObject.activeSelf)
                            {
                                if(currentItem.background.GetScreenRect().Contains(touchPosition))
                                {
                                    touchInRectFound = currentItem;
                                    break;
                                }
                            }
                        }
                        if(touchInRectFound != null)
                        {
                            if(touch.phase == TouchPhase.Began)
                            {
                                hero.ui.massiveGui.currentCategory.SetSelectedItem(touchInRectFound);
                                hero.ui.vm.PlaySoundEffect(hero.ui.massiveGui.leftPanel.itemUpDownSound);
                            }
                        }
                        else if(touchPosition.x <= Screen.width * 0.25f)
                        {
                            if(touchPosition.y >= Screen.height * 0.55f)
                            {
                                if(touch.phase == TouchPhase.Began)
                                {
                                    triangleUp_Down = true;
                                    triangleUp = true;
                                }
                                else if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                                {
                                    triangleUp_Down = false;
                                    triangleUp = true;
                                }
                            }
                            else if(touchPosition.y <= Screen.height * 0.55f)
                            {
                                if(touch.phase == TouchPhase.Began)
                                {
                                    triangleDown_Down = true;
                                    triangleDown = true;
                                }
                                else if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                                {
                                    triangleDown_Down = false;
                                    triangleDown = true;
                                }
                            }
                        }
                        else
                        {
                            // Confirm is the bottom strip from 50% to 83.3% of the width, to the
                            // right of escape. Touches elsewhere in the menu set nothing.
                            bottomAreaTopPoint = GetBottomAreaTopPoint(platformIsIphoneX);
                            if(touchPosition.y <= bottomAreaTopPoint && touchPosition.x >= Screen.width * 0.5f && touchPosition.x <= Screen.width * 0.833f)
                            {
                                if(touch.phase == TouchPhase.Began)
                                {
                                    confirmDown = true;
                                    confirm = true;
                                }
                                else if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                                {
                                    confirmDown = false;
                                    confirm = true;
                                }
                            }
                        }
                    }
                }
                else if(hero.ui.weaponWheel.IsActive())
                {
                    float bottomAreaTopPoint = GetBottomAreaTopPoint(platformIsIphoneX);
                    // The close area is the bottom strip from 50% to 65% of the width. A began
                    // touch there resets Unity's input axes and clears the wheel request, so no
                    // axis value carries over into gameplay.
                    if(touchPosition.x >= Screen.width * 0.5f && touchPosition.x <= Screen.width * 0.65f && touchPosition.y <= bottomAreaTopPoint)
                    {
                        if(touch.phase == TouchPhase.Began)
                        {
                            Input.ResetInputAxes();
                            wheelDown = false;
                            wheel = false;
                            hero.ui.weaponWheel.mobileShowWheel = false;
                        }
                    }
                    else if(touchPosition.x >= Screen.width * 0.4f && touchPosition.x <= Screen.width * 0.5f && touchPosition.y <= bottomAreaTopPoint)
                    {
                        if(touch.phase == TouchPhase.Began)
                        {
                            pauseDown = true;
                            pause = true;
                            hero.ui.weaponWheel.mobileShowWheel = false;
                        }
                        else if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                        {
                            pauseDown = false;
                            pause = true;
                            hero.ui.weaponWheel.mobileShowWheel = false;
                        }
                    }
                    else if (interactImage.gameObject.activeSelf && touchPosition.x >= Screen.width * 0.8f && touchPosition.y >= Screen.height * interactButtonVerticalPercentage)
                    {
                        if(touch.phase == TouchPhase.Began)
                        {
                            interactDown = true;
                            interact = true;
                        }
                        else if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                        {
                            interactDown = false;
                            interact = true;
                        }
                    }
                    else
                    {
                        // The wheel's touch area is a box 0.8×height wide, centered horizontally
                        // and spanning 10% to 90% of the height. On 1920x1080 this gives x 528 to
                        // 1392 and y 108 to 972.
                        float wheelTouchSize = Screen.height * 0.8f;
                        if(touchPosition.y >= Screen.height * 0.1f && touchPosition.y <= Screen.height * 0.9f && touchPosition.x >= Screen.width * 0.5f - wheelTouchSize * 0.5f && touchPosition.x <= Screen.width * 0.5f + wheelTouchSize * 0.5f)
                        {
                            if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved)
                            {
                                Vector2 pos = Vector2.zero;
                                // Maps the touch across the whole screen, not just the touch box,
                                // into -40 to 40 on each axis. For example, (1392, 540) on
                                // 1920x1080 gives InverseLerp values of 0.725 and 0.5, so pos =
                                // (18, 0). Stationary touches leave the previous position in
                                // place.
                                pos.y = Mathf.Lerp(-40f, 40f, Mathf.InverseLerp(0f, Screen.height * 1f, touchPosition.y));
                                pos.x = Mathf.Lerp(-40f, 40f, Mathf.InverseLerp(0f, Screen.width * 1f, touchPosition.x));
                                hero.ui.weaponWheel.mobileTouchPosition = pos;
                            }
                        }
                        else if(touch.phase == TouchPhase.Began)
                        {
                            wheelDown = false;
                            wheel = false;
                            hero.ui.weaponWheel.mobileShowWheel = false;
                        }
                    }
                }
                else
                {
                    // The bottom strip holds four buttons by width: next item at 34–42%, pause at
                    // 42–50%, inventory at 50–58% and wheel at 58–66%. The tests run in the order
                    // next item, inventory, pause, wheel, so x exactly at 42% counts as next item
                    // and x exactly at 50% counts as inventory.
                    float bottomAreaTopPoint = GetBottomAreaTopPoint(platformIsIphoneX);
                    if(touchPosition.x >= Screen.width * 0.34f && touchPosition.x <= Screen.width * 0.42f && touchPosition.y <= bottomAreaTopPoint)
                    {
                        if(touch.phase == TouchPhase.Began)
                        {
                            nextItemDown = true;
                        }
                    }
                    else if(touchPosition.x >= Screen.width * 0.5f && touchPosition.x <= Screen.width * 0.58f && touchPosition.y <= bottomAreaTopPoint)
                    {
                        if(touch.phase == TouchPhase.Began)
                        {
                            showInventoryDown = true;
                            showInventory = true;
                            // Opening the inventory from this button marks the tutorial step as
                            // done, and only on the began frame.
                            hero.ui.tutorial.inventoryHasBeenShown = true;
                        }
                        else if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                        {
                            showInventoryDown = false;
                            showInventory = true;
                        }
                    }
                    else if(touchPosition.x >= Screen.width * 0.42f && touchPosition.x <= Screen.width * 0.5f && touchPosition.y <= bottomAreaTopPoint)
                    {
                        if(touch.phase == TouchPhase.Began)
                        {
                            pauseDown = true;
                            pause = true;
                        }
                        else if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                        {
                            pauseDown = false;
                            pause = true;
                        }
                    }
                    else if(touchPosition.x >= Screen.width * 0.58f && touchPosition.x <= Screen.width * 0.66f && touchPosition.y <= bottomAreaTopPoint)
                    {
                        // The wheel flags are set only on a began touch, so holding the wheel
                        // button does not keep wheel true on later frames.
                        if(touch.phase == TouchPhase.Began)
                        {
                            wheelDown = true;
                            wheel = true;
                        }
                    }
                    else if(touchPosition.x <= Screen.width * 0.2f)
                    {
                        if (touch.phase == TouchPhase.Began && touchPosition.y >= Screen.height * 0.75f)
                        {
                            nextItemDown = true;
                        }
                    }
                    else if(touchPosition.x > Screen.width * 0.5f)
                    {
                        // Only splitPercentages.x and .y are used. The y is the group's vertical
                        // line in pixels. The x is a fixed 85.5% of the width that divides attack
                        // on the left from jump on the right.
                        Vector3 splitPercentages = new Vector3(Screen.width * 0.855f, Screen.height * buttonGroupVerticalPercentage, 0f);
                        if(mobileButtonPositionEditor.gameObject.activeSelf)
                        {
                            // While the position editor is active, touches in the middle third of
                            // the width at or above the height set by the apply button's anchored
                            // y skip all gameplay buttons. That keeps the editor's apply control
                            // from also firing attack, jump or shield.
                            if(touchPosition.y >= Screen.height + mobileButtonPositionEditor.applyRectTransform.anchoredPosition.y && touchPosition.x >= Screen.width * 0.333f && touchPosition.x <= Screen.width * 0.666f)
                            {
                                continue;
                            }
                        }
                        // Vertical bands run from the top down: interact above the interact line,
                        // when shown; then shield above the group line; then attack or jump below
                        // it.
                        if (interactImage.gameObject.activeSelf && touchPosition.y >= Screen.height * interactButtonVerticalPercentage)
                        {
                            if(touch.phase == TouchPhase.Began)
                            {
                                interactDown = true;
                                interact = true;
                            }
                            else if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                            {
                                interactDown = false;
                                interact = true;
                            }
                        }
                        else if(touchPosition.y >= splitPercentages.y)
                        {
                            // Shield only responds while the hero can act. A began touch flips it.
                            // Turning it off sets shieldUp, and turning it on sets shieldDown. Two
                            // began touches in one frame flip it twice.
                            if(hero.CanDoStuff())
                            {
                                if(touch.phase == TouchPhase.Began)
                                {
                                    if(shield)
                                    {
                                        shieldUp = true;
                                    }
                                    shieldDown = !shield;
                                    shield = shieldDown;
                                }
                                else if(shield)
                                {
                                    // Holding a touch in the shield band keeps an active shield on
                                    // but cannot turn it on.
                                    if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                                    {
                                        shieldDown = false;
                                        shield = true;
                                    }
                                }
                            }
                        }
                        else if(touchPosition.x <= splitPercentages.x)
                        {
                            if(touch.phase == TouchPhase.Began)
                            {
                                attackDown = true;
                                attack = true;
                            }
                            else if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                            {
                                attackDown = false;
                                attack = true;
                            }
                        }
                        else if(touchPosition.x > splitPercentages.x)
                        {
                            if(touch.phase == TouchPhase.Began)
                            {
                                jumpDown = true;
                                jump = true;
                            }
                            else if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                            {
                                jumpDown = false;
                                jump = true;
                            }
                        }
                    }
                }
            }
        }
        // attackUp is true on exactly one frame: the first frame with no attack touch after one or
        // more frames with one.
        if(prevAttackPressed && !attack)
        {
            attackUp = true;
        }
        // Starting an attack drops an active shield, provided the hero can act, so the two are
        // never acted on together from the same tap.
        if(attackDown && shield && hero.CanDoStuff())
        {
            shield = false;
            shieldDown = false;
        }

        // Alpha feedback is skipped only while the position editor is active and in Paused mode.
        // That leaves the editor in control of the button colors. pasText is 1 or 0 and is used
        // only as a switch.
        int pasText = 1;
        if(mobileButtonPositionEditor.gameObject.activeSelf && mobileButtonPositionEditor.mode == MobileButtonPositionEditorMode.Paused)
        {
            pasText = 0;
        }
        if(pasText > 0)
        {
            Color color = top.color;
            // Active buttons become more opaque: shield goes from 0.25 to 0.66, and attack and
            // jump from 0.25 to 0.75.
            color.a = (!shield) ? 0.25f : 0.66f;
            top.color = color;
            Color color1 = bottomLeft.color;
            color1.a = (!attack) ? 0.25f : 0.75f;
            bottomLeft.color = color1;
            Color color2 = bottomRight.color;
            color2.a = (!jump) ? 0.25f : 0.75f;
            bottomRight.color = color2;
        }
        if(trianglePanel.activeSelf)
        {
            // A held triangle is enlarged slightly, from 0.55 to 0.58, as press feedback.
            triangleUpImage.GetComponent<RectTransform>().localScale = (!triangleUp) ? new Vector3(0.55f, 0.55f, 1f) : new Vector3(0.58f, 0.58f, 1f);
            triangleDownImage.GetComponent<RectTransform>().localScale = (!triangleDown) ? new Vector3(0.55f, 0.55f, 1f) : new Vector3(0.58f, 0.58f, 1f);
        }
        // The gameplay panel is hidden whenever the hero cannot act or the wheel is open. It comes
        // back, along with the change-item, inventory and icon containers, once both conditions
        // clear. The icons container is hidden only when the hero cannot act, not when the wheel
        // is open.
        if(panel.activeSelf)
        {
            if(!hero.CanDoStuff() || hero.ui.weaponWheel.IsActive())
            {
                panel.SetActive(false);
                if(changeItemIcon.gameObject.activeSelf)
                {
                    changeItemIcon.gameObject.SetActive(false);
                    inventoryIcon.gameObject.SetActive(false);
                }
                if(!hero.CanDoStuff() && iconsContainer.activeSelf)
                {
                    iconsContainer.SetActive(false);
                }
            }
        }
        else if(!panel.activeSelf && hero.CanDoStuff() && !hero.ui.weaponWheel.IsActive())
        {
            panel.SetActive(true);
            if(!changeItemIcon.gameObject.activeSelf)
            {
                changeItemIcon.gameObject.SetActive(true);
                inventoryIcon.gameObject.SetActive(true);
            }
            if(!iconsContainer.activeSelf)
            {
                iconsContainer.SetActive(true);
            }
        }
        // The glow on the wheel icon follows the wheel's active state. It is only switched when it
        // differs, so SetActive is not called every frame.
        if (hero.ui.weaponWheel.IsActive())
        {
            if (!wheelIconGlow.gameObject.activeSelf)
            {
                wheelIconGlow.gameObject.SetActive(true);
            }
        }
        else if(wheelIconGlow.gameObject.activeSelf)
        {
            wheelIconGlow.gameObject.SetActive(false);
        }
        // The icon row is hidden while the menu is open. LateUpdate restores it only once the menu
        // is closed and the hero is alive and able to act.
        if (hero.ui.massiveGui.gameObject.activeSelf && iconsContainer.activeSelf)
        {
            iconsContainer.SetActive(false);
        }
        // The confirm and cancel buttons are refreshed only while the menu is fully open, not
        // sliding, and has a selected item.
        if (hero.ui.massiveGui.gameObject.activeSelf && !hero.ui.massiveGui.slidingUp && !hero.ui.massiveGui.slidingDown)
        {
            if(hero.ui.massiveGui.currentCategory != null && hero.ui.massiveGui.currentCategory.selectedItem != null)
            {
                // An item with an empty actionText hides the confirm button. Otherwise the button
                // shows mobileActionText when it is non-empty and falls back to actionText.
                if (hero.ui.massiveGui.currentCategory.selectedItem.actionText == string.Empty)
                {
                    if (massiveGuiConfirmObject.activeSelf)
                    {
                        massiveGuiConfirmObject.SetActive(false);
                    }
                }
                else
                {
                    if (hero.ui.massiveGui.currentCategory.selectedItem.mobileActionText != string.Empty)
                    {
                        massiveGuiConfirmText.text = hero.ui.massiveGui.currentCategory.selectedItem.mobileActionText;
                    }
                    else
                    {
                        massiveGuiConfirmText.text = hero.ui.massiveGui.currentCategory.selectedItem.actionText;
                    }
                    if (!massiveGuiConfirmObject.activeSelf)
                    {
                        massiveGuiConfirmObject.SetActive(true);
                    }
                }
                // The cancel label depends on where the menu is: the main category closes and
                // resumes, the inventory category or a punishment-toggle item just closes, and any
                // other category goes back.
                if (hero.ui.massiveGui.currentCategory == hero.ui.massiveGui.mainCat)
                {
                    massiveGuiCancelText.text = LanguageManager.GetString("Touchscreen_CloseAndResume");
                }
                else if (hero.ui.massiveGui.currentCategory == hero.ui.massiveGui.inventoryCat)
                {
                    massiveGuiCancelText.text = LanguageManager.GetString("Touchscreen_Close");
                }
                else if (hero.ui.massiveGui.currentCategory.selectedItem != null && hero.ui.massiveGui.currentCategory.selectedItem.action == MassiveGuiPanelItemAction.TogglePunishment)
                {
                    massiveGuiCancelText.text = LanguageManager.GetString("Touchscreen_Close");
                }
                else
                {
                    massiveGuiCancelText.text = LanguageManager.GetString("Touchscreen_Back");
                }

                if (!massiveGuiButtonsContainer.activeSelf)
                {
                    massiveGuiButtonsContainer.SetActive(true);
                }
            }
        }
        else
        {
            if (!wheelIcon.gameObject.activeSelf)
            {
                wheelIcon.gameObject.SetActive(true);
            }
            if (massiveGuiButtonsContainer.activeSelf)
            {
                massiveGuiButtonsContainer.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Always returns 10% of the screen height, for example 108 on a 1080-high screen. The
    /// parameter does not affect the result. All bottom-strip buttons share this top edge.
    /// </summary>
    float GetBottomAreaTopPoint(bool platformIsIphoneX)
    {
        float bottomAreaTopPoint = Screen.height * 0.1f;
        return bottomAreaTopPoint;
    }

    public void LateUpdate()
    {
        //bottom buttons
        if (hero.inventory.equippedItem is Consumable)
        {
            bottomLeftText.text = LanguageManager.GetString("Touchscreen_Consume");
        }
        else
        {
            bottomLeftText.text = LanguageManager.GetString("Touchscreen_Attack");
        }
        // The interact image mirrors the interaction text's visibility unless the position editor
        // is active and paused. In that case the editor's chosen state is left alone.
        if(mobileButtonPositionEditor.gameObject.activeSelf == false || mobileButtonPositionEditor.mode == MobileButtonPositionEditorMode.Unpaused)
        {
            if(hero.ui.interactionText.gameObject.activeSelf && interactImage.gameObject.activeSelf == false)
            {
                interactImage.gameObject.SetActive(true);
            }
            else if(!hero.ui.interactionText.gameObject.activeSelf && interactImage.gameObject.activeSelf)
            {
                interactImage.gameObject.SetActive(false);
            }
        }
        // While the menu is fully open, the triangle panel's x is aligned 2 pixels left of the
        // menu background's left screen edge. The screen-rect value is assigned directly to
        // anchoredPosition.x.
        if(trianglePanel.activeSelf && hero.ui.massiveGui.gameObject.activeSelf && !hero.ui.massiveGui.slidingUp && !hero.ui.massiveGui.slidingDown)
        {
            Rect bgScreenRect = hero.ui.massiveGui.background.GetScreenRect();

            Vector2 trianglePanelPos = trianglePanel.GetComponent<RectTransform>().anchoredPosition;
            trianglePanelPos.x = bgScreenRect.xMin - 2f;
            trianglePanel.GetComponent<RectTransform>().anchoredPosition = trianglePanelPos;
        }
        // The equipment text is hidden during cutscenes while the pause text is shown. It is shown
        // when there is no cutscene, no pause text and no menu.
        if(hero.ui.cutsceneBlackBars.activeSelf && pauseText.gameObject.activeSelf)
        {
            hero.ui.heroEquipmentText.gameObject.SetActive(false);
        }
        else if(!hero.ui.cutsceneBlackBars.activeSelf && !pauseText.gameObject.activeSelf && !hero.ui.massiveGui.gameObject.activeSelf)
        {
            hero.ui.heroEquipmentText.gameObject.SetActive(true);
        }
        // On death the pause text and the wheel icon are hidden. Update re-shows the wheel icon on
        // later frames whenever the menu is not fully open.
        if(hero.isAlive == false && pauseText.gameObject.activeSelf)
        {
            pauseText.gameObject.SetActive(false);
            wheelIcon.gameObject.SetActive(false);
        }
        // These two checks run after the pair above, so their result wins for this frame. With
        // Touch input and no pause text, the equipment text shown above is hidden again here.
        if(!hero.ui.cutsceneBlackBars.activeSelf && pauseText.gameObject.activeSelf && !hero.ui.heroEquipmentText.gameObject.activeSelf && !hero.ui.massiveGui.gameObject.activeSelf)
        { 
            hero.ui.heroEquipmentText.gameObject.SetActive(true);
        }
        else if(!pauseText.gameObject.activeSelf && hero.ui.heroEquipmentText.gameObject.activeSelf && hero.mobileInputType == MobileInputType.Touch)
        {
            hero.ui.heroEquipmentText.gameObject.SetActive(false);
        }
        // Restores the icon row once no menu or high-score screen is up, the hero is alive and
        // able to act, and the row is currently hidden.
        if(!hero.ui.massiveGui.gameObject.activeSelf && hero.isAlive && !hero.ui.highScoresGUI.gameObject.activeSelf && hero.CanDoStuff() && iconsContainer.activeSelf == false)
        {
            iconsContainer.SetActive(true);
        }
    }
}
