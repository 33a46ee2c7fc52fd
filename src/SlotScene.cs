/*
 * Builds the slot machine's object tree in code, wiring every reference and button callback
 * straight into component fields, then wakes it all by activating the root. Build runs the
 * builders in turn: the slot object with its tables and symbol template, the five reel boxes, the
 * HUD and spin button, the double-up panel and the popups, then the two effect managers. Templates
 * live under a Prefabs child, and the helpers Child, Label, Button, BetButton and Popup make each
 * object under its parent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The slot machine scene, built in code as the scene file would hold it. The root stays inactive
/// while it is built, so every field a script reads is set before its object wakes.
/// </summary>
public static class SlotScene
{
    /// <summary>
    /// The number of reel boxes BuildSlotFrame makes; REEL_SPACING is the x distance between
    /// neighbouring boxes.
    /// </summary>
    public const int REEL_COUNT = 5;
    public const float REEL_SPACING = 200.0f;

    public static void Build()
    {
        GameObject root = new GameObject("SlotMachine");
        root.SetActive(false);

        GameObject prefabs = Child("Prefabs", root);
        // Stays inactive after the root wakes, so the symbol, box and effect templates under it
        // never wake themselves.
        prefabs.SetActive(false);

        GameObject goCamera = Child("Main Camera", root);
        goCamera.transform.localPosition = new Vector3(0, 0, -10);
        goCamera.AddComponent<Camera>();
        goCamera.AddComponent<PlayCameraCtrl>();

        // Builder order sets only the hierarchy; no script wakes until the root is activated at
        // the end.
        BuildSlot(root, prefabs);
        BuildSlotFrame(root, prefabs);
        BuildHUD(root);
        BuildDoubleUp(root);
        BuildPopups(root);

        // Index matters. World effect 1 is fx_change, which Slot.DestroySymbol plays. UI entries 0
        // to 2 are null, so FxManager logs Not Found Fx for them, and UI 3 and 4 are the coin and
        // double-up win effects.
        Child("FxWorld", root).AddComponent<FXManagerWorld>().m_goFxs = new GameObject[] { Child("fx_skill", prefabs), Child("fx_change", prefabs) };
        Child("FxUI", root).AddComponent<FXManagerUI>().m_goFxs = new GameObject[] { null, null, null, Child("fx_coin", prefabs), Child("fx_doubleup_win", prefabs) };

        root.SetActive(true);
    }

    static void BuildSlot(GameObject root, GameObject prefabs)
    {
        GameObject goSlot = Child("Slot", root);
        // Added before SlotResource and the other components that Slot.Awake fetches. This works
        // because the object is inactive, so Awake runs only once the root activates, after all of
        // them are added.
        goSlot.AddComponent<Slot>();

        SlotResource resources = goSlot.AddComponent<SlotResource>();
        resources.m_LevelTable = Resources.Load<TextAsset>("LevelTable");
        resources.m_SymbolTable = Resources.Load<TextAsset>("Symbols");
        resources.m_PayLineTable = Resources.Load<TextAsset>("PayLines");
        resources.m_SuppliedTable = Resources.Load<TextAsset>("SuppliedTables");
        // The asset names A and B become the pay tables' ids; Slot.ChangePayOutTalbe picks the one
        // equal to the current level's pay value.
        resources.m_PayOutTables = new TextAsset[] { Resources.Load<TextAsset>("PayOutTables/A"), Resources.Load<TextAsset>("PayOutTables/B") };

        GameObject goSymbol = Child("Symbol", prefabs);
        goSymbol.AddComponent<Symbol>();
        SymbolState state = goSymbol.AddComponent<SymbolState>();
        // One child per SymbolState.eState name, in the enum's value order, each with its own
        // SpriteRenderer and stored into m_goStats in that same order.
        string[] states = Enum.GetNames(typeof(SymbolState.eState));
        state.m_goStats = new GameObject[states.Length];
        for (int i = 0; i < states.Length; ++i)
        {
            state.m_goStats[i] = Child(states[i], goSymbol);
            state.m_goStats[i].AddComponent<SpriteRenderer>();
        }
        Child("fx", goSymbol).AddComponent<SymbolFXCtrl>().gameObject.AddComponent<SpriteRenderer>();
        // GenericSymbols clones this template whenever its pool of destroyed symbols is empty.
        goSlot.AddComponent<GenericSymbols>().m_goSymbol = goSymbol;

        goSlot.AddComponent<SlotDefine>();
        // Slot.Awake finds SkillChangeVertical, EventBonusGame and EventFreeSpinMode with
        // GetComponent on its own object, so they must stay beside it.
        goSlot.AddComponent<SkillChangeVertical>();
        goSlot.AddComponent<EventBonusGame>();
        goSlot.AddComponent<EventFreeSpinMode>();
        goSlot.AddComponent<SlotManager>();

        GameObject goLevel = Child("LevelManager", root);
        goLevel.AddComponent<UtilTimer>();
        goLevel.AddComponent<LevelManager>();
    }

    static void BuildSlotFrame(GameObject root, GameObject prefabs)
    {
        GameObject goFrame = Child("SlotFrame", root);
        UI_SlotFrame frame = goFrame.AddComponent<UI_SlotFrame>();
        GameObject goBoxes = Child("ReelBoxes", goFrame);
        frame.m_reelBoxManager = goBoxes.AddComponent<ReelBoxManager>();

        GameObject goBox = Child("Box", prefabs);
        goBox.AddComponent<Box>();
        goBox.AddComponent<SpriteRenderer>();

        for (int i = 0; i < REEL_COUNT; ++i)
        {
            GameObject goReelBox = Child("ReelBox " + i, goBoxes);
            // Centres the row on x = 0: with 5 boxes spaced 200 apart, box 0 sits at (0 - 2) × 200
            // = -400, box 2 at 0 and box 4 at 400.
            goReelBox.transform.localPosition = new Vector3((i - (REEL_COUNT - 1) * 0.5f) * REEL_SPACING, 0, 0);
            ReelBox box = goReelBox.AddComponent<ReelBox>();
            // All boxes share the single Box template from Prefabs.
            box.m_goPositionBox = goBox;
            box.m_goLightFrame = Child("LightFrame", goReelBox);
            box.m_goFreezFrame = Child("FreezeFrame", goReelBox);
            box.m_goWaitFrame = Child("WaitFrame", goReelBox);
            box.m_goLightFrame.SetActive(false);
            box.m_goFreezFrame.SetActive(false);
            box.m_goWaitFrame.SetActive(false);
        }
    }

    static void BuildHUD(GameObject root)
    {
        GameObject goHud = Child("HUD", root);
        UI_HUD hud = goHud.AddComponent<UI_HUD>();
        hud.labelLevel = Label("Level", goHud);
        hud.sliderLevel = Child("LevelProgress", goHud).AddComponent<UISlider>();
        hud.labelBet = Label("TotalBet", goHud);
        hud.labelTotalCount = Label("TotalSpins", goHud);
        // Button returns the UIButton, so .gameObject gives the object the HUD stores.
        hud.goButton_WatchADS = Button("FreeCoins", goHud, hud.OnButtonFreecoin).gameObject;

        BetButton("BetPrev", goHud, UI_Button_State.ButonType.bet_prev, "bot_buton_bet_prev", hud.OnButtonPrevBet);
        BetButton("BetNext", goHud, UI_Button_State.ButonType.bet_next, "bot_buton_bet_next", hud.OnButtonNextBet);
        BetButton("BetMax", goHud, UI_Button_State.ButonType.bet_max, "bot_buton_bet_max", hud.OnButtonMaxBet);

        Button("PayTable", goHud, hud.OnButtonPayTable);
        Button("Option", goHud, hud.OnButtonOption);
        // Passing null leaves the Developer button with no click action; it acts through onPress
        // instead.
        Button("Developer", goHud, null).onPress = hud.OnDeveloperMode_Press;
        Button("Sound", goHud, hud.OnButtonSound);
        Button("Home", goHud, hud.OnButtonHome);
        Button("Rank", goHud, hud.OnButtonRank);
        Button("Facebook", goHud, hud.OnButtonFacebook);
        Button("Instagram", goHud, hud.OnButtonInstagram);
        Button("Twitter", goHud, hud.OnButtonTwitter);
        Button("Share", goHud, hud.OnButtonShare);
        Button("LikeUs", goHud, hud.OnButtonLikeUs);

        GameObject goCredits = Child("CreditsPanel", root);
        UI_Credits credits = goCredits.AddComponent<UI_Credits>();
        credits.labelCredits = Label("Credits", goCredits);
        Button("Shop", goCredits, credits.OnButtonShop);

        GameObject goSpin = Child("Spin", root);
        UIButton spinButton = goSpin.AddComponent<UIButton>();
        UI_Button_Spin spin = goSpin.AddComponent<UI_Button_Spin>();
        spinButton.onPress = spin.OnSpin_Press;
        spinButton.onRelease = spin.OnSpin_Release;
        // One child per Button_State name in the enum's value order, each showing the sprite named
        // button_ plus the state, such as button_free for free.
        string[] states = Enum.GetNames(typeof(UI_Button_Spin.Button_State));
        spin.goButtons = new GameObject[states.Length];
        for (int i = 0; i < states.Length; ++i)
        {
            spin.goButtons[i] = Child(states[i], goSpin);
            spin.goButtons[i].AddComponent<UISprite>().spriteName = "button_" + states[i];
        }
        spin.goFX = Child("Glow", goSpin);
        // The count label sits under the free state's child, found by casting that state to its
        // index in goButtons.
        spin.m_labelFreeSpin = Label("FreeSpinCount", spin.goButtons[(int)UI_Button_Spin.Button_State.free]);

        GameObject goInfo = Child("LabelInfo", root);
        UI_LabelInfo info = goInfo.AddComponent<UI_LabelInfo>();
        info.labelInfo_Debug = Label("InfoDebug", goInfo);
        info.labelInfo_Debug.gameObject.AddComponent<TypewriterEffect>();
        info.labelInfo_Release = Label("InfoRelease", goInfo);
    }

    static void BuildDoubleUp(GameObject root)
    {
        GameObject goMode = Child("DoubleUpMode", root);
        goMode.AddComponent<UtilTimer>();
        UI_DoubleUpMode mode = goMode.AddComponent<UI_DoubleUpMode>();
        mode.labelWin = Label("DoubleUpWin", goMode);
        mode.m_goCardGame = Child("CardPanel", goMode);
        mode.m_goBackCard = Child("BackCard", mode.m_goCardGame);
        mode.m_goAniCard = Child("Card", mode.m_goCardGame);
        mode.m_goAniCard.AddComponent<Animator>();
        Button("Black", mode.m_goCardGame, mode.OnButtonBlack);
        Button("Red", mode.m_goCardGame, mode.OnButtonRed);
        mode.m_goCashOut = Button("CardCashOut", mode.m_goCardGame, mode.OnButtonCashOut);

        GameObject goGroup = Child("DoubleUpGroup", root);
        UI_DoubleUpButtonGroup group = goGroup.AddComponent<UI_DoubleUpButtonGroup>();
        group.m_root = Child("DoubleUpButtons", goGroup);
        Button("DoubleUp", group.m_root, group.OnButtonDoubleUpGame);
        // Shares mode.OnButtonCashOut with the card panel's CardCashOut button.
        Button("CashOut", group.m_root, mode.OnButtonCashOut);
    }

    static void BuildPopups(GameObject root)
    {
        GameObject goPopup = Child("Popup", root);
        UI_Popup popup = goPopup.AddComponent<UI_Popup>();
        // Sized one less than PopupState's count; Popup stores each popup at (int)state, so only
        // states whose value is below that size can be built here.
        popup.m_goPopups = new GameObject[Enum.GetValues(typeof(UI_Popup.PopupState)).Length - 1];

        GameObject p = Popup(popup, UI_Popup.PopupState.levelup);
        Popup_LevelUp levelUp = p.AddComponent<Popup_LevelUp>();
        levelUp.labelLevel = Label("NextLevel", p);
        levelUp.labelMaxBet = Label("NextMaxBet", p);
        levelUp.labelReward = Label("Reward", p);

        p = Popup(popup, UI_Popup.PopupState.LikeUs);
        Button("Like", p, p.AddComponent<Popup_LikeUs>().OnButtonLikeUs);

        p = Popup(popup, UI_Popup.PopupState.payTable);
        p.AddComponent<Popup_Paytable>().m_label_PayCount = Label("PayLines", p);

        // The Debug state holds the option popup: the sound toggle, share, and the debug speed,
        // mode, save and table buttons.
        p = Popup(popup, UI_Popup.PopupState.Debug);
        Popup_Option option = p.AddComponent<Popup_Option>();
        option.m_goSoundON = Button("SoundOn", p, option.OnButtonSound).gameObject;
        option.m_goSoundOFF = Button("SoundOff", p, option.OnButtonSound).gameObject;
        Button("OptionShare", p, option.OnButtonShare);
        Button("FastMode", p, option.OnButtonFastMode_Debug);
        Button("NonStop", p, option.OnButtonNoneStopMode_Debug);
        Button("SpeedX1", p, option.OnButtonSpeed_X1_Debug);
        Button("SpeedX2", p, option.OnButtonSpeed_X2_Debug);
        Button("SpeedX3", p, option.OnButtonSpeed_X3_Debug);
        Button("SpeedX4", p, option.OnButtonSpeed_X4_Debug);
        Button("SpeedX8", p, option.OnButtonSpeed_X8_Debug);
        Button("ClearSave", p, option.OnButtonClearSaveData_Debug);
        Button("FirstTable", p, option.OnButtonFirstTable_Debug);
        Button("SecondTable", p, option.OnButtonSecondTable_Debug);

        p = Popup(popup, UI_Popup.PopupState.WatchVideo);
        Popup_WatchVideo watch = p.AddComponent<Popup_WatchVideo>();
        watch.label = Label("FreeCredits", p);
        Button("Watch", p, watch.OnWatchVideo);

        p = Popup(popup, UI_Popup.PopupState.Shop);
        var contents = new List<Popup_Shop_Content>();
        // One item per ShopTable key, in the dictionary's order, each with value and price labels
        // and a Buy button bound to that item's content.
        foreach (string id in ShopTable.Instance.Keys)
        {
            GameObject goItem = Child(id, p);
            Popup_Shop_Content content = goItem.AddComponent<Popup_Shop_Content>();
            content.m_id = id;
            content.m_label_value = Label("Value", goItem);
            content.m_label_price = Label("Price", goItem);
            Button("Buy_" + id, goItem, content.OnButtonBuy);
            contents.Add(content);
        }
        p.AddComponent<Popup_Shop>().m_contents = contents.ToArray();

        p = Popup(popup, UI_Popup.PopupState.Shop_Result);
        p.AddComponent<Popup_Shop_Result>().labelResult = Label("PurchasedCredits", p);

        p = Popup(popup, UI_Popup.PopupState.Shop_Alarm);
        Label("AlarmText", p).text = "Not enough credits!";
        Button("AlarmShop", p, p.AddComponent<Popup_Shop_Alarm>().OnButtonShop);

        p = Popup(popup, UI_Popup.PopupState.win);
        p.AddComponent<Popup_Win>().labelWin = Label("WinCredits", p);

        p = Popup(popup, UI_Popup.PopupState.freespinWin);
        p.AddComponent<Popup_Win_FreeSpin>().labelWin = Label("FreeSpinWinCredits", p);
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    static UILabel Label(string name, GameObject parent)
    {
        return Child(name, parent).AddComponent<UILabel>();
    }

    static UIButton Button(string name, GameObject parent, Action onClick)
    {
        UIButton button = Child(name, parent).AddComponent<UIButton>();
        button.onClick = onClick;
        return button;
    }

    static void BetButton(string name, GameObject parent, UI_Button_State.ButonType type, string spriteName, Action onClick)
    {
        UIButton button = Button(name, parent, onClick);
        button.gameObject.AddComponent<UISprite>().spriteName = spriteName;
        button.gameObject.AddComponent<UI_Button_State>().m_type = type;
    }

    /// <summary>
    /// A closed popup with its Close button, set into the popup list at its state.
    /// </summary>
    static GameObject Popup(UI_Popup popup, UI_Popup.PopupState state)
    {
        GameObject go = Child(state.ToString(), popup.gameObject);
        go.SetActive(false);
        Button("Close", go, popup.ClosePopup);
        popup.m_goPopups[(int)state] = go;
        return go;
    }
}
