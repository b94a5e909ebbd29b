/*
 * Confirmation dialog for buying a shop weapon. ShowBuyWeaponPanel stores the ID, opens the panel,
 * and fills the name, description, two icons, a power bar and the price from the weapon
 * definition. Confirming charges the price and, on success, unlocks the weapon and makes it the
 * current one. The cancel button and the mask both just hide the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopBuyWeapon {
    private GameObject Panel_;              //面板
    private GameObject NoMoney_;         
    private UILocalizer Name_;              //名字
    private UILocalizer Info_;              //介绍
    private Image LeftImage_;              //左icon
    private Image RightImage_;             //右icon
    private Image Slider_;                 //slider
    private Text Price_;                //价格
    private GameObject SureBuy_;          //确认购买键
    private GameObject CancelBuy_;        //取消购买键
    private GameObject Mask_;
    private int ID_;

    /// <summary>
    /// Dialog ID passed to Global.ShowDialog when the gold charge fails.
    /// </summary>
    private int No_MONY_ID = 16;        
    /// <summary>
    /// Power at which the bar is full. A power of 10 fills it to 10 / 20 = 0.5, and
    /// Image.fillAmount clamps values above 20 to 1.
    /// </summary>
    private int MAX_POWER = 20;

    public ShopBuyWeapon( Transform trans ) {
        Panel_ = trans.gameObject;
        Panel_.SetActive( false );

        Name_ = trans.Find( "WeaponItem/Name" ).GetComponent<UILocalizer>();
        Info_ = trans.Find( "WeaponInfo" ).GetComponent<UILocalizer>();
        LeftImage_ = trans.Find( "WeaponItem/Left" ).GetComponent<Image>();
        RightImage_ = trans.Find( "WeaponItem/Right" ).GetComponent<Image>();
        Slider_ = trans.Find( "WeaponItem/Power/BaseImage" ).GetComponent<Image>();

        SureBuy_ = trans.Find( "SureBuutton" ).gameObject;
        Utility.AddButtonListener( SureBuy_.transform, OnSureBuy );

        CancelBuy_ = trans.Find( "CancelButton" ).gameObject;
        Utility.AddButtonListener( CancelBuy_.transform, OnCancleBuy );

        Price_ = trans.Find( "Spend/Text" ).GetComponent<Text>();

        Mask_ = trans.Find( "Mask" ).gameObject;
        Utility.AddButtonListener( Mask_.transform, OnCancleBuy );
    }

    public void ShowBuyWeaponPanel( int id ) {
        // ID_ is kept so OnSureBuy reloads the same definition.
        ID_ = id;
        Panel_.SetActive( true );
        Init( id );
    }

    private void Init( int id ) {
        GameDef.ShopWeaponDefine data = GlobalConfig.GetShopWeaponDefineByID( id );

        Name_.Apply( data.Name );
        Info_.Apply( data.Info );
        LeftImage_.sprite = SpriteManager.Instance.GetSprite( data.LeftIcon );
        RightImage_.sprite = SpriteManager.Instance.GetSprite( data.RightIcon );
        Slider_.fillAmount = data.Power / (float)MAX_POWER;
        Price_.text = data.Price.ToString();
    }

    private void OnSureBuy() {
        GameDef.ShopWeaponDefine data = GlobalConfig.GetShopWeaponDefineByID( ID_ );
        // The result of ChangeGold decides the branch. On true, the purchase is logged, the weapon
        // is unlocked and set as current, and the panel closes. On false, a dialog appears and the
        // panel stays open.
        if ( PlayerSys.Instance.ChangeGold( -data.Price ) ) {
            TDGAItem.OnPurchase("购买武器："+ID_,1,data.Price);
            PlayerSys.Instance.UnLockWeapon( ID_ );
            PlayerSys.Instance.SetNowWeaponGroupId( ID_ );
            Panel_.SetActive( false );
        } else {
            Global.Instance.ShowDialog( No_MONY_ID );
        }
    }

    private void OnCancleBuy() {
        Panel_.SetActive( false );
    }
}
