/*
 * Drives one modal popup that shows either an item purchase view or a fortification upgrade view,
 * by switching between two child panels under the same root. The constructor caches every widget
 * by hierarchy path and wires the buttons once. InitItem or InitFortification must then be called
 * to fill and open a view, and each records PopUpType_, which the mask handler reads. Opening
 * hides the energy bar and money, starts a 0.38 s timer that gates closing, and after 0.3 s plays
 * the matching expand animation. Purchases go through BuyItems and upgrades through
 * Ready.Instance, and both close paths restore the money and energy bars and clear CanClose_.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A plain class rather than a MonoBehaviour, so its coroutines are started on Ready.Instance.
/// </summary>
public class PopupPanel {
    public enum PopupPanelType {
        Item,
        Fortification
    }

    /// <summary>
    /// Delay in seconds after the upgrade animation starts before the stars, arrows and effect
    /// appear and the loop animation plays.
    /// </summary>
    private const float PLAY_LOOP_ANIM_TIME = 0.1f;
    /// <summary>
    /// Delay after the loop animation starts before the pre-upgrade icon is hidden.
    /// </summary>
    private const float HIDE_ICON_TIME = 0.3f;
    /// <summary>
    /// Delay before DefaultAnimToTragetAnim moves from the default state to the expand animation of
    /// the opened view.
    /// </summary>
    private const float PLAY_DEFAULT_ANIM = 0.3f;

    //要塞
    private Text NowLevel_;         //当前等级
    private Text NeddResource_;      //需要的要塞资源 
    private Text FortificationCoin_;  //升级需要的金币 
    private Text Pass_;             //通过关卡
    private Text FortificationUpgradeIndroduce_; //要塞升级后的简介 
    private Image BgImage_;               //背景图片
    private Image IconImage_;             //要塞图片
    private Image UpgradeIcon_;           //升级前的图片
    private Image UpgradeImage_;        //升级按钮上图片
    private GameObject ForticationGo_;      //要塞Panel
    private GameObject FortificationEffect_;       //要塞升级Effect
    private GameObject Start1_;
    private GameObject Start2_;
    private GameObject FortificationCast_;
    private GameObject CannotUpgradeInfo_; //无法升级信息提示
    private GameObject Arrow1_;
    private GameObject Arrow2_;
    private GameObject UpgradeBtn_;  //要塞升级按钮
    private GameObject MaxLevel_;    //要塞为最大等级
    private GameObject MaxInfo_;         //最大等级提示
    private Sprite CanUpGrade_;     //能升级日图片
    private Sprite CannotUpgrade_;   //不能升级的图片
    /// <summary>
    /// Set by InitFortification from CanUpgrade(); OnUpgradeBtnClick returns early while it is
    /// false.
    /// </summary>
    private bool CanUpgrade_;

    /// <summary>
    /// Fortification definitions keyed by ID and loaded in the constructor. Every fortification
    /// lookup indexes this with NowFortificationID_, so an ID that is not a key throws
    /// KeyNotFoundException.
    /// </summary>
    private Dictionary<int, GameDef.FortificationDefine> Fors = new Dictionary<int, GameDef.FortificationDefine>();
    /// <summary>
    /// Localization keys passed to UpgradeLocalizer_.Apply for the can-upgrade and cannot-upgrade
    /// labels.
    /// </summary>
    private int CanUpgradeIndex_ = 1015;
    private int CannotUpgradeIndex = 1016;
    private int NowFortificationID_;

    //Item
    private GameObject ItemGo_;
    private Image ItemIcon_;                     //炸弹Icon
    private Text BuyItemNeedMoney_;              //购买炸弹的钱
    private Text ItemNumText_;                 //当前要购买的炸弹个数
    private GameObject AddBtn_;                     //添加炸弹数按钮
    private GameObject SubBtn_;                     //减少炸弹数按钮
    private GameObject CannotBuyInfo_;              //购买提示
    private GameObject HaveNoMoney_;               //没有足够的钱去购买
    private GameObject ItemEffect_;
    private int NowItemID_;
    /// <summary>
    /// Quantity being bought in the item view. It starts at 1 on each opening and is changed by the
    /// plus and minus buttons.
    /// </summary>
    private int HaveBuyNum_;
    private Dictionary<int, GameDef.ItemDefine> Items = new Dictionary<int, GameDef.ItemDefine>();
    /// <summary>
    /// Total cost shown to the player, kept equal to HaveBuyNum_ * Price_. BuyItems deducts this
    /// amount.
    /// </summary>
    private int AllNeedMoney_;
    private int AllCoin_;
    /// <summary>
    /// Count the player already owns, read when the item view opens. It is added to HaveBuyNum_ and
    /// checked against Def.Player.MaxItemNum.
    /// </summary>
    private int AllItemNum_;
    /// <summary>
    /// Unit price. It is forced to 0 during the buy-item guide step, so the guided purchase costs
    /// nothing.
    /// </summary>
    private int Price_;

    //键
    private GameObject Sure_;
    private GameObject Cancel_;

    //弹出框
    public PopupPanelType PopUpType_;            //弹出框的类型
    private GameObject PopupPanel_;        //弹出框
    private GameObject Mask_;
    private Animator PopupPanelAnim_;
    /// <summary>
    /// Stays false until the CanClosePanel delay has passed after opening. OnCancelBtnClick ignores
    /// input while it is false, and every close path resets it.
    /// </summary>
    private bool CanClose_;

    //本地化
    UILocalizer ItemNameLocalizer_;
    UILocalizer ItemInfoLocalizer_;
    UILocalizer FortificationNameLocalizer_;
    UILocalizer FOrtificationInfoLocalizer_;

    UILocalizer MaxLocalizer_;
    UILocalizer UpgradeLocalizer_;

    /// <summary>
    /// Looks up children by fixed hierarchy paths, so renaming any of them makes Find return null
    /// and the access that follows throw. Effects and hints start inactive here, and
    /// ReSetFortificationInfo handles the reset on each opening.
    /// </summary>
    public PopupPanel( Transform trans )
    {
        Fors = GlobalConfig.GetProtoFortifications();
        Items = GlobalConfig.GetProtoItems();

        //弹出框
        PopupPanel_ = trans.gameObject;
        PopupPanelAnim_ = PopupPanel_.GetComponent<Animator>();
        // The root starts hidden; InitItem or InitFortification activates it.
        PopupPanel_.SetActive( false );

        //取消键
        Sure_ = trans.Find( "GameObject/Item/SureBuutton" ).gameObject;
        Utility.AddButtonListener( Sure_.transform, OnSureBtnClick );

        Cancel_ = trans.Find( "GameObject/Item/CancelButton" ).gameObject;
        Utility.AddButtonListener( Cancel_.transform, OnCancelBtnClick );

        //Mask
        Mask_ = trans.Find( "Mask" ).gameObject;
        // Mask clicks only close the fortification view; see OnMaskClick.
        Utility.AddButtonListener( Mask_.transform, OnMaskClick );

        //要塞
        ForticationGo_ = trans.Find( "GameObject/Fortification" ).gameObject;

        NowLevel_ = trans.Find( "GameObject/Fortification/Level/Level" ).GetComponent<Text>();
        NeddResource_ = trans.Find( "GameObject/Fortification/Spend" ).GetComponent<Text>();
        FortificationCoin_ = trans.Find( "GameObject/Fortification/Cost/Text" ).GetComponent<Text>();
        Pass_ = trans.Find( "GameObject/Fortification/UpgradeInfo/Pass" ).GetComponent<Text>();
        FortificationUpgradeIndroduce_ = trans.Find( "GameObject/Fortification/UpgradeInfo/Level" ).GetComponent<Text>();
        BgImage_ = trans.Find( "GameObject/Fortification/Bg" ).GetComponent<Image>();
        IconImage_ = trans.Find( "GameObject/Fortification/Icon" ).GetComponent<Image>();
        FortificationEffect_ = trans.Find( "GameObject/Fortification/Effect" ).gameObject;
        FortificationEffect_.SetActive( false );
        Start1_ = trans.Find( "GameObject/Fortification/Stra2" ).gameObject;
        Start1_.SetActive( false );
        Start2_ = trans.Find( "GameObject/Fortification/Stra3" ).gameObject;
        Start2_.SetActive( false );
        UpgradeIcon_ = trans.Find( "GameObject/Fortification/IconUp" ).GetComponent<Image>();
        UpgradeIcon_.gameObject.SetActive( false );
        FortificationCast_ = trans.Find( "GameObject/Fortification/Cost" ).gameObject;
        FortificationCast_.SetActive( false );
        CannotUpgradeInfo_ = trans.Find( "GameObject/Fortification/Canupgrade" ).gameObject;
        CannotUpgradeInfo_.SetActive( false );
        Arrow1_ = trans.Find( "GameObject/Fortification/UpArrowAph" ).gameObject;
        Arrow1_.SetActive( false );
        Arrow2_ = trans.Find( "GameObject/Fortification/UpArrow" ).gameObject;
        Arrow2_.SetActive( false );

        UpgradeBtn_ = trans.Find( "GameObject/Fortification/UpgradeBtn" ).gameObject;
        Utility.AddButtonListener( UpgradeBtn_.transform, OnUpgradeBtnClick );
        UpgradeImage_ = trans.Find( "GameObject/Fortification/UpgradeBtn/Icon" ).GetComponent<Image>();
        CanUpGrade_ = SpriteManager.Instance.GetSprite( "CanUpgrade" );
        CannotUpgrade_ = SpriteManager.Instance.GetSprite( "CannotUpgrade" );

        MaxLevel_ = trans.Find( "GameObject/Fortification/Max" ).gameObject;
        MaxInfo_ = trans.Find( "GameObject/Fortification/FortificationInfoMax" ).gameObject;

        //Item
        ItemGo_ = trans.Find( "GameObject/Item" ).gameObject;
        ItemIcon_ = trans.Find( "GameObject/Item/Icon" ).GetComponent<Image>();
        BuyItemNeedMoney_ = trans.Find( "GameObject/Item/Spend/Text" ).GetComponent<Text>();
        ItemNumText_ = trans.Find( "GameObject/Item/Num" ).GetComponent<Text>();

        AddBtn_ = trans.Find( "GameObject/Item/AddBtn" ).gameObject;
        Utility.AddButtonListener( AddBtn_.transform, OnAddItemBtnClick );
        SubBtn_ = trans.Find( "GameObject/Item/SubBtn" ).gameObject;
        Utility.AddButtonListener( SubBtn_.transform, OnSubItemBtnClick );
        CannotBuyInfo_ = trans.Find( "GameObject/Item/CannotBuy" ).gameObject;
        CannotBuyInfo_.SetActive( false );
        HaveNoMoney_ = trans.Find( "GameObject/Item/HaveNoMoney" ).gameObject;
        HaveNoMoney_.SetActive( false );
        ItemEffect_ = trans.Find( "GameObject/Item/Effect" ).gameObject;
        CanClose_ = false;

        //本地化
        MaxLocalizer_ = trans.Find( "GameObject/Fortification/FortificationInfoMax" ).GetComponent<UILocalizer>();

        ItemNameLocalizer_ = trans.Find( "GameObject/Item/Name" ).GetComponent<UILocalizer>();
       
        ItemInfoLocalizer_ = trans.Find( "GameObject/Item/ItemInfo" ).GetComponent<UILocalizer>();
        FortificationNameLocalizer_ = trans.Find( "GameObject/Fortification/Name" ).GetComponent<UILocalizer>();
        FOrtificationInfoLocalizer_ = trans.Find( "GameObject/Fortification/FortificationInfo" ).GetComponent<UILocalizer>();

        UpgradeLocalizer_ = trans.Find( "GameObject/Fortification/UpgradeBtn/Icon" ).GetComponent<UILocalizer>();
    }

    //初始化炸弹界面
    public void InitItem( int nowID )
    {
        Global.Instance.SetEnergyActive( false );//设置体力栏
        Global.Instance.HideAllMoney();//隐藏黄金和钻石
        PopupPanel_.SetActive( true );
        // CanClose_ becomes true 0.38 s after this call.
        Ready.Instance.StartCoroutine(CanClosePanel());
       
        ForticationGo_.SetActive( false );
        ItemGo_.SetActive( true );
        Ready.Instance.StartCoroutine( DefaultAnimToTragetAnim( PopupPanelType.Item ) );
      
        // Cached gold is read again in OnAddItemBtnClick and BuyItems, so gold changes made while
        // the popup is open are picked up.
        AllCoin_ = PlayerSys.Instance.GetGoldNum();

        NowItemID_ = nowID;
        ItemNameLocalizer_.Apply( Items[NowItemID_].NameId );
        ItemInfoLocalizer_.Apply( Items[NowItemID_].Introduce );
        ItemIcon_.sprite = SpriteManager.Instance.GetSprite( Items[NowItemID_].Icon );
        AllItemNum_ = PlayerSys.Instance.GetItemNum( NowItemID_ );
        // Each opening restarts at a quantity of 1, whatever was chosen in the previous session.
        HaveBuyNum_ = 1;
        ItemNumText_.text = HaveBuyNum_.ToString();

        // During the guided purchase step, the guide hand points at the confirm button, the step
        // advances, and Price_ is 0, so the totals below show 0.
        if ( GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.BuyItem && GuideSys.Instance.Step == (int)GuideSys.BuyItem.ShowClickBuy ) {
            Global.Instance.ShowGuideHand( Sure_.transform.position, true, false );
            GuideSys.Instance.FinishOneStep();
            Price_ = 0;
        } else {
            Price_ = Items[NowItemID_].Price;
            AllNeedMoney_ = Price_;
            BuyItemNeedMoney_.text = Price_.ToString();
        }

        // Applies after both branches. The total starts at 1 * Price_, so a price of 50 shows 50,
        // and the guide shows 0.
        AllNeedMoney_ = Price_;
        BuyItemNeedMoney_.text = (HaveBuyNum_ * Price_).ToString();
        PopUpType_ = PopupPanelType.Item;
    }

    /// <summary>
    /// Restores the fortification view to its pre-upgrade layout. It undoes what
    /// UpgradeFortifictaion and PlayFortificationLoop switched on or off, and opens the popup the
    /// same way InitItem does.
    /// </summary>
    private void ReSetFortificationInfo() {
        Global.Instance.SetEnergyActive(false);//设置体力栏
        Global.Instance.HideAllMoney();//隐藏黄金和钻石
        PopupPanel_.SetActive(true);
        Ready.Instance.StartCoroutine(CanClosePanel());
        
        ForticationGo_.SetActive(true);
        ItemGo_.SetActive(false);
        FortificationCast_.SetActive(true);
        UpgradeIcon_.gameObject.SetActive(false);
        UpgradeBtn_.SetActive(true);
        FOrtificationInfoLocalizer_.gameObject.SetActive(true);
        FortificationUpgradeIndroduce_.transform.parent.gameObject.SetActive(true);
        IconImage_.gameObject.SetActive(true);
        FortificationEffect_.SetActive(false);
        Start1_.SetActive(false);
        Start2_.SetActive(false);
        Arrow1_.SetActive(false);
        Arrow2_.SetActive(false);
    }

    /// <summary>
    /// Closing is blocked for 0.38 s after opening, slightly longer than the 0.3 s wait before the
    /// expand animation starts.
    /// </summary>
    private IEnumerator CanClosePanel() {
        yield return new WaitForSeconds(0.38f);
        CanClose_ = true;
    }
        
    /// <summary>
    /// Fills the fortification view for nowID. The next level is found by type and Level + 1. A
    /// null result means the current level is the highest: the max-level objects are shown and the
    /// upgrade button, cost and requirement are hidden. Texts tied to the next level are written
    /// only when that level exists.
    /// </summary>
    public void InitFortification( int nowID )
    {
        ReSetFortificationInfo();

        //升级条件
        NowFortificationID_ = nowID;

        FortificationNameLocalizer_.Apply( Fors[nowID].NameId );
        FOrtificationInfoLocalizer_.Apply( Fors[nowID].Introduce );
        GameDef.FortificationDefine NextDefine = GlobalConfig.GetProtoFortificationByTypeAndLevel( Fors[NowFortificationID_].Type, Fors[NowFortificationID_].Level + 1 );
        if ( NextDefine != null ) {
            // UpGradeLevel of the next level is the player max level that CanUpgrade compares
            // against.
            FortificationUpgradeIndroduce_.text = NextDefine.UpGradeLevel.ToString();
            FortificationCoin_.text = NextDefine.UpgradeNeedCoin.ToString();
        }

        Ready.Instance.StartCoroutine( DefaultAnimToTragetAnim( PopupPanelType.Fortification ) );
        PopUpType_ = PopupPanelType.Fortification;

        NowLevel_.text = Fors[NowFortificationID_].Level.ToString();
        NeddResource_.text = Fors[NowFortificationID_].SpendResourceNum.ToString();
        IconImage_.sprite = SpriteManager.Instance.GetSprite( Fors[NowFortificationID_].Icon );
        // The background sprite is chosen by fortification type; any other type keeps the previous
        // sprite.
        switch ( Fors[nowID].Type ) {
            case GameDef.FortificationType.Building:
                BgImage_.sprite = SpriteManager.Instance.GetSprite( "card_green_di" );
                break;
            case GameDef.FortificationType.Peg:
                BgImage_.sprite = SpriteManager.Instance.GetSprite( "card_read_di" );
                break;
            case GameDef.FortificationType.Seaweed:
                BgImage_.sprite = SpriteManager.Instance.GetSprite( "card_blue_di" );
                break;
            case GameDef.FortificationType.Stone:
                BgImage_.sprite = SpriteManager.Instance.GetSprite( "card_yellow_di" );
                break;
        }

        if ( NextDefine == null ) {
            MaxInfo_.SetActive( true );
            MaxLocalizer_.Apply( Fors[NowFortificationID_].Introduce );
            MaxLevel_.SetActive( true );
            UpgradeBtn_.SetActive( false );
            FortificationUpgradeIndroduce_.transform.parent.gameObject.SetActive( false );
            FortificationCast_.SetActive( false );
            FOrtificationInfoLocalizer_.gameObject.SetActive( false );
        } else {
            MaxInfo_.SetActive( false );
            MaxLevel_.SetActive( false );
            UpgradeBtn_.SetActive( true );
            FortificationUpgradeIndroduce_.transform.parent.gameObject.SetActive( true );
            FortificationCast_.SetActive( true );
            FOrtificationInfoLocalizer_.gameObject.SetActive( true );
        }

        //判断是否可以升级 以及字体颜色
        if ( CanUpgrade() == false ) {
            CanUpgrade_ = false;
            UpgradeLocalizer_.Apply( CannotUpgradeIndex );

            // Color takes floats from 0 to 1, so 255 / 255.0f is full red.
            Color NotCanUpgradeColor = new Color( 255 / 255.0f, 0 / 255.0f, 0 / 255.0f );
            FortificationUpgradeIndroduce_.color = NotCanUpgradeColor;
            Pass_.color = NotCanUpgradeColor;
        } else {
            CanUpgrade_ = true;
            UpgradeLocalizer_.Apply( CanUpgradeIndex_ );
           
            Color CanUpgradeColor = new Color( 0 / 255.0f, 255 / 255.0f, 0 / 255.0f );
            FortificationUpgradeIndroduce_.color = CanUpgradeColor;
            Pass_.color = CanUpgradeColor;
        }
        //引导二步部分
        if ( GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.FortificationDetails && GuideSys.Instance.Step == (int)GuideSys.FortificationDetails.ShowText ) {
            Global.Instance.ShowGuideHand( UpgradeBtn_.transform.position, true, false );
            Global.Instance.ShowGuideText( 7, Global.TextDir.RightTop );
            GuideSys.Instance.FinishOneStep();
        }
    }

    //默认动画到展开动画
    private IEnumerator DefaultAnimToTragetAnim( PopupPanelType type ) {
        yield return new WaitForSeconds( PLAY_DEFAULT_ANIM );
        switch ( type ) {
            case PopupPanelType.Fortification:
                PopupPanelAnim_.Play( Def.AnimationName.FORTIFICATION_ANIM );
                break;
            case PopupPanelType.Item:
                PopupPanelAnim_.Play( Def.AnimationName.ITEM_ANIM );
                break;
        }
    }

    /// <summary>
    /// Updates texts and icon for a new ID without resetting visibility or checking eligibility
    /// again. Unlike InitFortification, the coin text here shows the current definition's
    /// UpgradeNeedCoin rather than the next level's.
    /// </summary>
    public void RefreshFortification( int id ) {
        NowFortificationID_ = id;
        NowLevel_.text = Fors[NowFortificationID_].Level.ToString();
        FortificationNameLocalizer_.Apply( Fors[NowFortificationID_].NameId );
        NeddResource_.text = Fors[NowFortificationID_].SpendResourceNum.ToString();
        FortificationCoin_.text = Fors[NowFortificationID_].UpgradeNeedCoin.ToString();
        FOrtificationInfoLocalizer_.Apply( Fors[NowFortificationID_].Introduce );
        IconImage_.sprite = SpriteManager.Instance.GetSprite( Fors[NowFortificationID_].Icon );
    }

    /// <summary>
    /// Uses the same next-level lookup as InitFortification. Returns true only when a next level
    /// exists and the player's max level reaches its UpGradeLevel; a max of 12 against 12 is true.
    /// </summary>
    private bool CanUpgrade()//是否可以升级
    {
        GameDef.FortificationDefine NextDefine = GlobalConfig.GetProtoFortificationByTypeAndLevel( Fors[NowFortificationID_].Type, Fors[NowFortificationID_].Level + 1 );
        if ( NextDefine == null ) {
            return false;
        }
        if ( PlayerSys.Instance.GetMaxLevel() >= NextDefine.UpGradeLevel ) {
            return true;
        }
        return false;
    }

    //确认购买
    private void OnSureBtnClick() {
        BuyItems();
    }

    //要塞按钮
    private void OnUpgradeBtnClick() {
        // The guide ends on this click before the eligibility checks, so it finishes even when the
        // upgrade is refused.
        if ( GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.FortificationDetails && GuideSys.Instance.Step == (int)GuideSys.FortificationDetails.ClickOk ) {
            Global.Instance.HintGuideHand();
            Global.Instance.HintGuideText( false );
            GuideSys.Instance.EndGuide();
        }

        // CanUpgrade_ was computed when the view opened. The checks below run again against
        // current data before handing off to Ready.Instance.
        if ( CanUpgrade_ == false ) {
            return;
        }
        GameDef.FortificationDefine NextDefine = GlobalConfig.GetProtoFortificationByTypeAndLevel( Fors[NowFortificationID_].Type, Fors[NowFortificationID_].Level + 1 );
        if ( NextDefine == null ) {
            return;
        }

        // Ready.Instance performs the upgrade. The else branch shows the cannot-upgrade hint with
        // its show animation.
        if ( PlayerSys.Instance.GetMaxLevel() >= NextDefine.UpGradeLevel ) {
            Ready.Instance.OnUpgradeBtnClick( NowFortificationID_ );
        } else {
            CannotUpgradeInfo_.SetActive( true );
            CannotUpgradeInfo_.GetComponent<Animator>().Play( Def.AnimationName.ENERGYSHOW );
        }
    }

    /// <summary>
    /// Shows the object for Def.ShowInfoTimes seconds, then hides it.
    /// </summary>
    private IEnumerator ShowInfo( GameObject info ) {
        info.gameObject.SetActive( true );
        yield return new WaitForSeconds( Def.ShowInfoTimes );
        info.gameObject.SetActive( false );
    }

    /// <summary>
    /// Plays the upgrade presentation. It hides the button, requirement and cost, shows the next
    /// level's icon over the current one, plays the upgrade animation, then hands off to
    /// PlayFortificationLoop. The next level comes from the type and Level + 1 lookup, and its icon
    /// is read from Fors by that level's ID.
    /// </summary>
    public void UpgradeFortifictaion() {
        UpgradeBtn_.SetActive( false );
        FortificationUpgradeIndroduce_.transform.parent.gameObject.SetActive( false );
        AudioControl.Instance.PlaySound( AudioControl.SounType.Upgrade );
        UpgradeIcon_.gameObject.SetActive( true );
        GameDef.FortificationDefine FortificationInfo = GlobalConfig.GetProtoFortificationByTypeAndLevel( Fors[NowFortificationID_].Type, Fors[NowFortificationID_].Level + 1 );
        FortificationCast_.SetActive( false );
        UpgradeIcon_.sprite = SpriteManager.Instance.GetSprite( Fors[FortificationInfo.ID].Icon );
        PopupPanelAnim_.Play( Def.AnimationName.FORTIFICATION_UPGRADE );
        Ready.Instance.StartCoroutine( PlayFortificationLoop() );
    }

    /// <summary>
    /// After PLAY_LOOP_ANIM_TIME the effect, stars and arrows appear and the loop animation starts.
    /// HIDE_ICON_TIME later the current icon is hidden so only the upgraded icon remains.
    /// ReSetFortificationInfo reverses all of this on the next opening.
    /// </summary>
    private IEnumerator PlayFortificationLoop() {
        yield return new WaitForSeconds( PLAY_LOOP_ANIM_TIME );
        FortificationEffect_.SetActive( true );
        Start1_.SetActive( true );
        Start2_.SetActive( true );
        Arrow1_.SetActive( true );
        Arrow2_.SetActive( true );

        PopupPanelAnim_.Play( Def.AnimationName.FORTIFICATION_LOPP );
        yield return new WaitForSeconds( HIDE_ICON_TIME );
        IconImage_.gameObject.SetActive( false );
    }

    //取消
    private void OnCancelBtnClick() {
        //引导中禁止点击X关闭
        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.BuyItem) {
            return;
        }
        //引导中禁止点击关闭此界面
        if(GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.FortificationDetails && GuideSys.Instance.Step == (int)GuideSys.FortificationDetails.ClickOk) {
            return;
        }

        // Checks run in order: any buy-item guide step blocks closing, then the fortification
        // ClickOk step, then the open delay. The popup closes only after all three pass.
        if (!CanClose_)
            return;
        // The animator returns to its empty state and the item effect's rotation and scale are
        // restored, so the next opening starts from the default pose. The end of BuyItems repeats
        // these steps.
        PopupPanelAnim_.Play( Def.AnimationName.IETM_TO_EMPTY );
        ItemEffect_.transform.eulerAngles = Vector3.zero;
        ItemEffect_.transform.localScale = Vector3.one;
        Global.Instance.ShowAllmoney();
        Global.Instance.SetEnergyActive( true );
        PopupPanel_.SetActive( false );
        CanClose_ = false;
    }

    //Mask
    private void OnMaskClick() {
        // Only the fortification view closes on a mask click; the item view needs its cancel
        // button.
        if ( PopUpType_ == PopupPanelType.Fortification ) {
            OnCancelBtnClick();
        }
    }

    //添加购买炸弹个数
    private void OnAddItemBtnClick() {
        //引导中禁止点击+-
        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.BuyItem) {
            return;
        }

        // Gold is read again on each tap. Owned plus selected plus one must stay within
        // Def.Player.MaxItemNum, and gold must cover the current total plus one more unit. With
        // price 100, total 100 and gold 250, a tap raises the count to 2 and the total to 200. The
        // next tap would need 300, so it shows the no-money hint.
        AllCoin_ = PlayerSys.Instance.GetGoldNum();
        if ( AllItemNum_ + HaveBuyNum_ + 1 <= Def.Player.MaxItemNum ) {
            if ( AllCoin_ >= AllNeedMoney_ + Price_ ) {
                HaveBuyNum_++;
                AllNeedMoney_ = HaveBuyNum_ * Price_;
                ItemNumText_.text = HaveBuyNum_.ToString();
                BuyItemNeedMoney_.text = AllNeedMoney_.ToString();
            } else {
                HaveNoMoney_.SetActive( true );
                HaveNoMoney_.GetComponent<Animator>().Play( Def.AnimationName.ENERGYSHOW );
            }
        } else {
            Debug.Log( "已经达到个数上线" );
            CannotBuyInfo_.SetActive( true );
            CannotBuyInfo_.GetComponent<Animator>().Play( Def.AnimationName.ENERGYSHOW );
        }
    }

    //-
    private void OnSubItemBtnClick() {
        //引导中禁止点击+-
        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.BuyItem) {
            return;
        }

        // The count can go down to 0, which leaves a total of 0.
        if ( HaveBuyNum_ > 0 ) {
            HaveBuyNum_--;
            AllNeedMoney_ = Price_ * HaveBuyNum_;
            ItemNumText_.text = HaveBuyNum_.ToString();
            BuyItemNeedMoney_.text = AllNeedMoney_.ToString();
        }
    }

    /// <summary>
    /// Checks the item cap first, then sends the player to the shop when gold is short. In the
    /// guided ClickBuy step the guide ends and no gold is taken; otherwise gold drops by
    /// AllNeedMoney_ and the purchase is reported. In both cases the items are added, the matching
    /// entry in Ready.Instance.Items refreshes its count, and the popup closes as in
    /// OnCancelBtnClick.
    /// </summary>
    private void BuyItems() {
        if ( AllItemNum_ + HaveBuyNum_ > Def.Player.MaxItemNum ) {
            CannotBuyInfo_.SetActive( true );
            CannotBuyInfo_.GetComponent<Animator>().Play( Def.AnimationName.ENERGYSHOW );
        } else {
            AllCoin_ = PlayerSys.Instance.GetGoldNum();
            if ( AllCoin_ < AllNeedMoney_ ) {
                Global.Instance.GoToShop();

            } else {
                //引导三步部分
                if ( GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.BuyItem && GuideSys.Instance.Step == (int)GuideSys.BuyItem.ClickBuy ) {
                    Global.Instance.HintGuideHand();
                    GuideSys.Instance.EndGuide();
                } else {
                    PlayerSys.Instance.ChangeGold(-AllNeedMoney_);
                    TDGAItem.OnPurchase("购买炸弹",HaveBuyNum_,Price_);
                }

                AudioControl.Instance.PlaySound( AudioControl.SounType.BuyBomb );
                // Runs after both branches above, so the guided purchase also grants the items.
                PlayerSys.Instance.ChangeItemNum( NowItemID_, HaveBuyNum_ );
                // Ready.Instance.Items needs an entry for NowItemID_ so its displayed count can
                // update.
                Ready.Instance.Items[NowItemID_].UpdateItemNum();
                PopupPanel_.SetActive( false );
                PopupPanelAnim_.Play( Def.AnimationName.IETM_TO_EMPTY );
                ItemEffect_.transform.eulerAngles = Vector3.zero;
                ItemEffect_.transform.localScale = Vector3.one;
                Global.Instance.ShowAllmoney();
                Global.Instance.SetEnergyActive( true );
                CanClose_ = false;
            }
        }
    }
}
