/*
 * Runs one persistent UI controller that survives scene loads and is reached through its static
 * Instance. Awake finds each widget under its Canvas by path, wires the buy-panel buttons and
 * hides every Canvas child, and Start waits for the game initializer before starting audio and
 * switching to the start scene. Update drives timed fades for the Android back-key hint and the
 * bottom dialog from Time.time. ShowBuyPanel records a pending purchase that SureBuy reads back to
 * charge gold through PlayerSys. The gold display subscribes to coin and payment events while
 * shown and unsubscribes when hidden.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Global : MonoBehaviour {
    /// <summary>
    /// Price value reported to analytics with each energy purchase record.
    /// </summary>
    private const int ENERGY_PRICE_ = 10;
    /// <summary>
    /// Localization ID shown in the bottom dialog whenever gold is short for a purchase.
    /// </summary>
    private const int NO_COIN_ID = 16;

    /// <summary>
    /// Set in Awake, so it stays null until this object has woken; callers throughout use it to
    /// reach the single persistent instance.
    /// </summary>
    public static Global Instance = null;

    private GameObject GlobalCanvas_;

    public enum TextDir {
        MidTop,
        RightTop,
        LeftTop
    }

    /// <summary>
    /// Written fully qualified because the nested enum Text at the end of this class hides
    /// UnityEngine.UI.Text inside it.
    /// </summary>
    private UnityEngine.UI.Text EscapeText_;
    private Color EscapeTextStartColor_;
    private Color EscapeTextEndColor_;
    /// <summary>
    /// Zero means no back-key fade is running; QuitListen stores Time.time here on the first press.
    /// </summary>
    private float EscapeStartTime_ = 0;
    /// <summary>
    /// Becomes true one frame after the first press, so the press that started the fade cannot also
    /// quit the app.
    /// </summary>
    private bool CanLeave_ = false;

    private UILocalizer BottomShowLocalizer_;
    private UnityEngine.UI.Text BottomShowText_;
    private Color BottomShowStartColor_;
    private Color BottomShowEndColor_;
    /// <summary>
    /// Nonzero while the bottom dialog is fading; Update keeps calling ShowDialog as long as it
    /// exceeds Def.FloatZero.
    /// </summary>
    private float BottomShowStartTime_ = 0;

    private Animator NoEnegyAnimator_;
    private Animator CannotBuy_;

    private Slider ProgressBar_;


    public GameObject BuyPanel_;
    /// <summary>
    /// 当前购买物体的种类
    /// </summary>
    public enum BuyType
    {
        None,
        Energy,
        WeapanelWeapon,
        ShopPanelWeapon
    }

    private UnityEngine.UI.Text SpendCoin_;
    private Button SureBuy_;
    private Button CancelBuy_;
    private Button MaskBtn_;
    /// <summary>
    /// Set by ShowBuyPanel and read by SureBuy to choose which purchase the confirm button
    /// completes.
    /// </summary>
    public BuyType Type_;

    public ShopPanel CoinPanel_;

    private Camera ArielCamera_;
    private RawImage RawImage_;

    /// <summary>
    /// Scales elapsed seconds into the fade fraction: at 0.5 both fades reach full transparency
    /// after 2 seconds.
    /// </summary>
    private float DisappearCoefficient = 0.5f;

    /// <summary>
    /// Price_ and NowID_ hold the pending purchase between ShowBuyPanel and SureBuy.
    /// </summary>
    private int Price_;
    private int NowID_;
    

    private GameObject GuideHand_;
    private GameObject GuideTextGameobject_;
    private UILocalizer GuideText_;

    public void Awake() {
        Instance = this;

        //====================================================
        GlobalCanvas_ = transform.Find("Canvas").gameObject;

        EscapeText_ = GlobalCanvas_.transform.Find("EscapeText").GetComponent<UnityEngine.UI.Text>();
        // Start and end colours differ only in alpha, so lerping between them fades the hint out
        // without changing its hue.
        EscapeTextStartColor_ = EscapeText_.color;
        EscapeTextEndColor_ = EscapeText_.color;
        EscapeTextEndColor_.a = 0;
        EscapeStartTime_ = 0;

        BottomShowLocalizer_ = GlobalCanvas_.transform.Find("BottomShow").GetComponent<UILocalizer>();
        BottomShowText_ = GlobalCanvas_.transform.Find("BottomShow").GetComponent<UnityEngine.UI.Text>();
        BottomShowStartColor_ = BottomShowText_.color;
        BottomShowEndColor_ = BottomShowText_.color;
        BottomShowEndColor_.a = 0;
        BottomShowStartTime_ = 0;

        NoEnegyAnimator_ = GlobalCanvas_.transform.Find("GameTimes/NoEnegyShow").GetComponent<Animator>();
        CannotBuy_ = GlobalCanvas_.transform.Find("GameTimes/CannotBuyEnergy").GetComponent<Animator>();

        ProgressBar_ = GlobalCanvas_.transform.Find("ProgressBar").GetComponent<Slider>();

        BuyPanel_ = transform.Find("Canvas/BuyPanel").gameObject;
        SureBuy_ = transform.Find("Canvas/BuyPanel/Parent/SureBuy").GetComponent<Button>();
        SureBuy_.onClick.AddListener(SureBuy);
        CancelBuy_ = transform.Find("Canvas/BuyPanel/Parent/Cancel").GetComponent<Button>();
        CancelBuy_.onClick.AddListener(CancelBuy);
        // The background mask shares the CancelBuy handler, so tapping outside the panel cancels
        // just like the Cancel button.
        MaskBtn_ = transform.Find("Canvas/BuyPanel/Mask").GetComponent<Button>();
        MaskBtn_.onClick.AddListener(CancelBuy);
        SpendCoin_ = transform.Find("Canvas/BuyPanel/Parent/Price/Price").GetComponent<UnityEngine.UI.Text>();
        // Starts hidden; within this class only ShowBuyPanel opens it again.
        BuyPanel_.SetActive(false);

        CoinPanel_ = new ShopPanel(transform.Find("Canvas/ShopPanel"));

        ArielCamera_ = transform.Find("2D/Camera").GetComponent<Camera>();
        RawImage_ = transform.Find("Canvas/ShopPanel/Ariel").GetComponent<RawImage>();

        GuideHand_ = transform.Find("Canvas/GuideHand").gameObject;
        GuideTextGameobject_ = transform.Find("Canvas/GuideText").gameObject;
        GuideText_ = transform.Find("Canvas/GuideText/Text").GetComponent<UILocalizer>();

        // These energy fields are declared further down beside the energy code, but are looked up
        // here so they exist before any of those methods run.
        Energy = transform.Find("Canvas/GameTimes").gameObject;
        Energy.SetActive(false);
        RemainTimes_ = Energy.transform.Find("RemainTimes_").GetComponent<UnityEngine.UI.Text>();
        RecoverTimes_ = Energy.transform.Find("CountDown").GetComponent<UnityEngine.UI.Text>();
        BuyEnergy = Energy.transform.Find("AddEnergy").gameObject;
        BuyEnergy.transform.AddButtonListener(() => { BuyEnergyBtnClick(); });
        UnLimited_ = Energy.transform.Find("UnLimit").gameObject;

        AllMoney_ = transform.Find("Canvas/Allmoney").gameObject;
        AllMoneyText_ = transform.Find("Canvas/Allmoney/Text").GetComponent<UnityEngine.UI.Text>();

        FirstBuy = new FirstBuyPanel(transform.Find("Canvas/FirstBuy"));


        // With no name passed, every Canvas child is hidden, so each panel stays closed until one
        // of the Show methods enables it.
        AheadOfDeal();
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Activates the music source before handing both sources to AudioControl; it is called only
    /// from WaitInitTask.
    /// </summary>
    private void CreateAudioControl() {
        AudioSource audio = transform.Find("Canvas/Audio").GetComponent<AudioSource>();
        audio.gameObject.SetActive(true);
        AudioSource sound = transform.Find("Canvas/Sound").GetComponent<AudioSource>();
        AudioControl.CreatAudioControl(audio, sound);
    }

    private void Start()
    {
        new Task(WaitInitTask(), Task.Type.Global);

        // A 680 by 360 render target with a 24-bit depth buffer; the camera draws into it and the
        // shop panel's RawImage shows the same texture.
        RenderTexture texture = new RenderTexture(680, 360, 24);
        ArielCamera_.targetTexture = texture;
        RawImage_.texture = texture;

        VipPanel_ = new VipPanel(transform.Find("Canvas/ShopPanel"));

        BombPanel = new BuyBombPanel(transform.Find("Canvas/BuyBombPanel"));
        BuyWeapon = new ShopBuyWeapon(transform.Find("Canvas/BuyWeaponPanel"));
    }

    /// <summary>
    /// Polls once per frame until the initializer's task stops running, and only then starts audio,
    /// fills the coin panel items and changes to the start scene.
    /// </summary>
    IEnumerator WaitInitTask() {
        while (GameInitializer.Instance.InitTask.Running) {
            yield return null;
        }
        CreateAudioControl();
        CoinPanel_.InitItems();
        SceneControl.ChangeScene(SceneControl.SceneStatus.Start);
    }

    public void Update() {
        // Continues the bottom-dialog fade each frame after ShowDialog(id) has started it.
        if (BottomShowStartTime_ > Def.FloatZero) {
            ShowDialog();
        }
        QuitListen();
    }


    /// <summary>
    /// With timeScale at 0, Time.time and scaled WaitForSeconds stop advancing, so the fades and
    /// the energy countdown stall until UnPauseGame.
    /// </summary>
    public void PauseGame() {
        Time.timeScale = 0f;
    }

    public void UnPauseGame() {
        Time.timeScale = 1.0f;
    }


    /// <summary>
    /// Hides each direct Canvas child whose name differs from panelName; a null name matches no
    /// child, so all are hidden.
    /// </summary>
    private void AheadOfDeal(string panelName = null) {
        for (int i = 0; i < GlobalCanvas_.transform.childCount; i++) {
            if (GlobalCanvas_.transform.GetChild(i).name != panelName) {
                GlobalCanvas_.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    public static void QuitGame() {
        Application.Quit();
    }

    public void QuitListen() {
        // Only Android back-key presses start the hint; on other platforms EscapeStartTime_ stays
        // 0 and nothing happens.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)) {
            // The first press starts the fade at full colour; a later press quits only if
            // CanLeave_ is set, which means during the fade.
            if (EscapeStartTime_ == 0) {
                EscapeStartTime_ = Time.time;
                EscapeText_.color = EscapeTextStartColor_;
            } else if (CanLeave_) {
                Application.Quit();
            }
        } else if (EscapeStartTime_ != 0) {
            CanLeave_ = true;
            EscapeText_.gameObject.SetActive(true);
            // Example: 1 second after the press t = 1 × 0.5 = 0.5 and the hint is at half its
            // start alpha; at 2 seconds t reaches 1.
            EscapeText_.color = Color.Lerp(EscapeTextStartColor_, EscapeTextEndColor_,
                (Time.time - EscapeStartTime_) * DisappearCoefficient);
            // Color.Lerp clamps t to 1, so alpha lands on exactly 0 and this check ends the fade
            // and closes the quit window.
            if (EscapeText_.color.a == 0) {
                EscapeStartTime_ = 0;
                CanLeave_ = false;
            }
        }
    }


    /// <summary>
    /// An id other than Def.None restarts the fade and applies that text; a call with no argument
    /// only advances a running fade.
    /// </summary>
    public void ShowDialog(int id = Def.None) {
        if (id != Def.None) {
            BottomShowStartTime_ = Time.time;
        }

        if ((int)BottomShowStartTime_ != 0) {
            if (id != Def.None) {
                BottomShowLocalizer_.Apply(id);
            }
            BottomShowText_.gameObject.SetActive(true);
            // Uses the same fade rule as the back-key hint: half alpha after 1 second, transparent
            // after 2.
            BottomShowText_.color = Color.Lerp(BottomShowStartColor_, BottomShowEndColor_,
                (Time.time - BottomShowStartTime_) * DisappearCoefficient);

            if (BottomShowText_.color.a < Def.FloatZero) {
                BottomShowStartTime_ = 0;
            }
        }
    }

    public void ShowNoEnergy() {
        NoEnegyAnimator_.gameObject.SetActive(true);
        NoEnegyAnimator_.Play(Def.AnimationName.ENERGYSHOW);
    }


    /// <summary>
    /// The bar stays visible for values below 1, e.g. 0.4; any value of 1 or more hides it again.
    /// </summary>
    public void ShowProgress(float progress) {
        ProgressBar_.value = progress;
        ProgressBar_.gameObject.SetActive(true);
        if (progress >= 1) {
            ProgressBar_.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Pauses by default; isLocalposition chooses placement relative to the parent instead of in
    /// world space.
    /// </summary>
    public void ShowGuideHand(Vector3 position, bool pause = true, bool isLocalposition = false) {
        if (pause) {
            Instance.PauseGame();
        }
        if (isLocalposition) {
            GuideHand_.transform.localPosition = position;
        } else {
            GuideHand_.transform.position = position;
        }

        GuideHand_.gameObject.SetActive(true);
    }

    /// <summary>
    /// Always restores timeScale to 1, even if ShowGuideHand was called with pause set to false.
    /// </summary>
    public void HintGuideHand() {
        Instance.UnPauseGame();
        GuideHand_.gameObject.SetActive(false);
    }


    /// <summary>
    /// Unlike the hand, guide text pauses only when asked, and HintGuideText unpauses only when
    /// unPause is true.
    /// </summary>
    public void ShowGuideText(int localizationId, TextDir textDir = TextDir.MidTop, bool pause = false) {
        if (pause) {
            Instance.PauseGame();
        }

        GuideText_.Apply(localizationId);

        switch (textDir) {
            case TextDir.MidTop:
                GuideTextGameobject_.transform.localScale = Vector3.one;
                GuideTextGameobject_.transform.localPosition = new Vector3(0, 187, 0);
                break;
            case TextDir.RightTop:
                // The two corner placements share 0.9 scale and y 266 and mirror each other at x
                // -350 and 350.
                GuideTextGameobject_.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
                GuideTextGameobject_.transform.localPosition = new Vector3(-350, 266, 0);
                break;
            case TextDir.LeftTop:
                GuideTextGameobject_.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
                GuideTextGameobject_.transform.localPosition = new Vector3(350, 266, 0);
                break;
        }

        GuideTextGameobject_.SetActive(true);
    }


    public void HintGuideText(bool unPause = false) {
        if (unPause) {
            Instance.UnPauseGame();
        }

        GuideTextGameobject_.SetActive(false);
    }

    void OnGUI() {
    }

    /// <summary>
    /// Stores the pending purchase for SureBuy, shows the price and hides the gold display, which
    /// drops its event handlers until ShowAllmoney runs again.
    /// </summary>
    public void ShowBuyPanel(BuyType type, int price, int nowID = 0) {
        Type_ = type;
        Price_ = price;
        NowID_ = nowID;
        SpendCoin_.text = price.ToString();
        BuyPanel_.SetActive(true);
        HideAllMoney();
    }

    private void SureBuy()
    {
        switch (Type_)
        {
            // The panel closes after the energy attempt; the gold-shortage path inside also closes
            // it and opens the shop.
            case BuyType.Energy:
                SureBuyEnergyBtnClick();
                BuyPanel_.SetActive(false);
                break;
            // Checks the balance first, then unlocks and equips the weapon, rebuilds the player
            // and deducts gold; on a shortage the panel stays open and the no-coin dialog shows.
            case BuyType.WeapanelWeapon:
                if (PlayerSys.Instance.GetGoldNum() < Price_) {
                    ShowDialog(NO_COIN_ID);
                } else {
                    PlayerSys.Instance.UnLockWeapon(NowID_);
                    PlayerSys.Instance.SetNowWeaponGroupId(NowID_);
                    Ready.Instance.InitPlayer();
                    TDGAItem.OnPurchase("购买武器：" + NowID_, 1, Price_);
                    PlayerSys.Instance.ChangeGold(-Price_);
                    // Re-enables the gold display that ShowBuyPanel hid.
                    ShowAllmoney();
                    Ready.Instance.WeaponPanel_.UpdateEuipInfo();
                    Ready.Instance.WeaponPanel_.PlayAnimOnBuy(NowID_);
                    BuyPanel_.SetActive(false);
                }
                break;
            case BuyType.ShopPanelWeapon:
                // This branch goes ahead only when ChangeGold(-Price_) returns true; on false the
                // panel stays open and only a log line is written.
                if (PlayerSys.Instance.ChangeGold(-Price_))
                {
                    TDGAItem.OnPurchase("购买武器：" + NowID_, 1, Price_);
                    PlayerSys.Instance.UnLockWeapon(NowID_);
                    PlayerSys.Instance.SetNowWeaponGroupId(NowID_);
                    BuyPanel_.SetActive(false);
                }
                else
                {
                    Debug.Log("钱不够了");
                }
                break;
            default:
                break;
        }
    }

    public void GoToShop() {
        CoinPanel_.ShowCoinPanel();
    }

    private void CancelBuy() {
        BuyPanel_.SetActive(false);
        ShowAllmoney();
    }

    private GameObject Energy;
    private UnityEngine.UI.Text RemainTimes_;
    private UnityEngine.UI.Text RecoverTimes_;
    private GameObject BuyEnergy;
    private Task Task_;

    private GameObject UnLimited_;

    /// <summary>
    /// When shown, refreshes the buy button, the energy count and the countdown from PlayerSys.
    /// </summary>
    public void SetEnergyActive(bool active) {
        Energy.SetActive(active);
        if (active)
        {
            // Hides the buy button at max energy or once any coins have been charged; e.g. energy
            // 3 with no charges shows it.
            if (PlayerSys.Instance.GetEnergy() >= Def.Player.MaxEnergyNum || PlayerSys.Instance.GetAllChargeCoinNum() > 0)
            {
                BuyEnergy.SetActive(false);
            }
            else
            {
                BuyEnergy.SetActive(true);
            }
            // Below 5 energy a countdown Task starts; Task_ keeps it so that UnlimitedEnergy can
            // stop it.
            if (PlayerSys.Instance.GetEnergy() < 5)
            {
                Task_ = new Task(RecoverTime(), Task.Type.Local);
            }
            else
            {
                RecoverTimes_.gameObject.SetActive(false);
            }
            UnLimited_.SetActive(false);
            RemainTimes_.gameObject.SetActive(true);
            RemainTimes_.text = PlayerSys.Instance.GetEnergy().ToString();
        }
    }

    public void SureBuyEnergyBtnClick() {
        // Costs 50 gold; energy 94 still allows a purchase, while 95 or more plays the cannot-buy
        // animation instead.
        if (PlayerSys.Instance.GetGoldNum() >= 50) {
            if (PlayerSys.Instance.GetEnergy() <= 94) {
                PlayerSys.Instance.AddEnery();
                PlayerSys.Instance.ChangeGold(-50);
                TDGAItem.OnPurchase("购买体力", Def.Player.DefaultAndEachBuyEnergyNum, ENERGY_PRICE_);
                RemainTimes_.text = PlayerSys.Instance.GetEnergy().ToString();
                ShowAllmoney();
            } else {
                CannotBuy_.gameObject.SetActive(true);
                CannotBuy_.Play(Def.AnimationName.ENERGYSHOW);
            }

            // Checked after either outcome, so the buy button disappears once energy reaches
            // Def.Player.MaxEnergyNum.
            if (PlayerSys.Instance.GetEnergy() >= Def.Player.MaxEnergyNum)
            {
                BuyEnergy.SetActive(false);
            }
        } else {
            // On a shortage the steps run in this order: close the panel, restore the gold
            // display, show the no-coin dialog, open the shop.
            BuyPanel_.SetActive(false);
            ShowAllmoney();
            ShowDialog(NO_COIN_ID);
            GoToShop();
        }
    }

    /// <summary>
    /// Refreshes every second while GetRecoverEnergy stays under Def.Player.EnergyRecover total
    /// minutes; minutes and seconds are unpadded, so 3 min 5 s reads "3:5".
    /// </summary>
    public IEnumerator RecoverTime() {
        RecoverTimes_.gameObject.SetActive(true);
        RemainTimes_.gameObject.SetActive(true);
        StringBuilder str = new StringBuilder();
        while (PlayerSys.Instance.GetRecoverEnergy().TotalMinutes < Def.Player.EnergyRecover) {
            RemainTimes_.text = (PlayerSys.Instance.GetEnergy()).ToString();
            System.TimeSpan time = PlayerSys.Instance.GetRecoverEnergy();
            // Clears the reused builder so each tick writes a fresh label.
            str.Remove(0, str.Length);
            str.Append(time.Minutes.ToString());
            str.Append(":");
            str.Append(time.Seconds.ToString());
            RecoverTimes_.text = str.ToString();
            yield return new WaitForSeconds(1);
        }
        RemainTimes_.text = (PlayerSys.Instance.GetEnergy()).ToString();
        // If energy is still under 5 after the loop, the countdown label stays visible.
        if (PlayerSys.Instance.GetEnergy() >= 5) {
            RecoverTimes_.gameObject.SetActive(false);
        }
    }

    private void BuyEnergyBtnClick() {
        ShowBuyPanel(BuyType.Energy, 50);
    }

    private GameObject AllMoney_;
    private UnityEngine.UI.Text AllMoneyText_;

    /// <summary>
    /// The activeSelf guard stops the handlers from being added twice while the display is already
    /// showing.
    /// </summary>
    public void ShowAllmoney() {
        if (AllMoney_.activeSelf) {
            return;
        }
        AllMoney_.SetActive(true);
        AllMoneyText_.text = PlayerSys.Instance.GetGoldNum().ToString();
        PlayerSys.Instance.RefreshCoinEvent += UpdateCoin;
        SDKControl.Instance.PaySuccessEvent += PaySuccessEvent;
    }

    /// <summary>
    /// Pairs with ShowAllmoney; once the handlers are removed, coin updates and payment crediting
    /// no longer reach this class.
    /// </summary>
    public void HideAllMoney() {
        AllMoney_.SetActive(false);
        PlayerSys.Instance.RefreshCoinEvent -= UpdateCoin;
        SDKControl.Instance.PaySuccessEvent -= PaySuccessEvent;
    }

    private void UpdateCoin() {
        AllMoneyText_.text = PlayerSys.Instance.GetGoldNum().ToString();
    }

    /// <summary>
    /// Stops the countdown only if it is running, then shows OK in place of the energy count.
    /// </summary>
    public void UnlimitedEnergy() {
        if (Task_ != null && Task_.Running) {
            Task_.Stop();
            RecoverTimes_.gameObject.SetActive(false);
        }
        RemainTimes_.text = "OK";
    }

    /// <summary>
    /// Maps each known goods ID to GlobalConfig coin entries 1 to 6, adding that many gold,
    /// reporting the reward and recording the charged coins; unknown IDs add nothing, but the log
    /// line still runs.
    /// </summary>
    private void PaySuccessEvent(string id) {
        switch (id)
        {
            case "lajoin000077":
                PlayerSys.Instance.ChangeGold(GlobalConfig.GetProtoCoinById(1).Num);
                TDGAVirtualCurrency.OnReward(GlobalConfig.GetProtoCoinById(1).Num, "充值");
                PlayerSys.Instance.AddChargeCoinNum(GlobalConfig.GetProtoCoinById(1).Num);
                break;
            case "lajoin000078":
                PlayerSys.Instance.ChangeGold(GlobalConfig.GetProtoCoinById(2).Num);
                TDGAVirtualCurrency.OnReward(GlobalConfig.GetProtoCoinById(2).Num, "充值");
                PlayerSys.Instance.AddChargeCoinNum(GlobalConfig.GetProtoCoinById(2).Num);
                break;
            case "lajoin000079":
                PlayerSys.Instance.ChangeGold(GlobalConfig.GetProtoCoinById(3).Num);
                TDGAVirtualCurrency.OnReward(GlobalConfig.GetProtoCoinById(3).Num, "充值");
                PlayerSys.Instance.AddChargeCoinNum(GlobalConfig.GetProtoCoinById(3).Num);
                break;
            case "lajoin000080":
                PlayerSys.Instance.ChangeGold(GlobalConfig.GetProtoCoinById(4).Num);
                TDGAVirtualCurrency.OnReward(GlobalConfig.GetProtoCoinById(4).Num, "充值");
                PlayerSys.Instance.AddChargeCoinNum(GlobalConfig.GetProtoCoinById(4).Num);
                break;
            case "lajoin000081":
                PlayerSys.Instance.ChangeGold(GlobalConfig.GetProtoCoinById(5).Num);
                TDGAVirtualCurrency.OnReward(GlobalConfig.GetProtoCoinById(5).Num, "充值");
                PlayerSys.Instance.AddChargeCoinNum(GlobalConfig.GetProtoCoinById(5).Num);
                break;
            case "lajoin000082":
                PlayerSys.Instance.ChangeGold(GlobalConfig.GetProtoCoinById(6).Num);
                TDGAVirtualCurrency.OnReward(GlobalConfig.GetProtoCoinById(6).Num, "充值");
                PlayerSys.Instance.AddChargeCoinNum(GlobalConfig.GetProtoCoinById(6).Num);
                break;
        }
        Debugger.Log("1111111111111111111111收到事件回调");
    }

    /// <summary>
    /// Acts only when the charged-coin total is 0 or less, hiding the buy button and count and
    /// showing the unlimited marker; otherwise nothing changes.
    /// </summary>
    public void SetEnergyInfo() {
        if (PlayerSys.Instance.GetAllChargeCoinNum() <= 0)
        {
            BuyEnergy.SetActive(false);
            UnLimited_.SetActive(true);
            RemainTimes_.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 首冲界面
    /// </summary>
    private FirstBuyPanel FirstBuy;
    /// <summary>
    /// VIP界面
    /// </summary>
    public VipPanel VipPanel_;
    /// <summary>
    /// 购买炸弹界面
    /// </summary>
    public BuyBombPanel BombPanel;
    /// <summary>
    /// 购买武器
    /// </summary>
    public ShopBuyWeapon BuyWeapon;

    public enum EnergyType
    {
        Start,//开始界面体力
        Ready//准备界面体力
    }

    /// <summary>
    /// 引导文字的本地化id
    /// </summary>
    public enum Text
    {
        /// <summary>
        /// These values are localization IDs to pass to ShowGuideText.
        /// </summary>
        BuyItemGuideTipOne = 10,
        ChangeWeaponGuideTipOne = 11,
        FortificationDetailsGuideTipTwo = 12
    }
}
