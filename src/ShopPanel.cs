/*
 * Manages the coin shop panel. The constructor hides it, loads the coin item prefab and the shop
 * definitions, and wires the back button. InitItems builds one CoinItem per coin definition under
 * the grid. ShowCoinPanel and CloseCoinPanel toggle the panel, its grid and the money bar.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopPanel {
    //金币界面
    public GameObject CoinPanel_;
    private GameObject CoinPrefab_;
    private Transform CoinParent_;
    private Dictionary<int, GameDef.CoinDefine> Coins = new Dictionary<int, GameDef.CoinDefine>();
    //武器界面
    private Dictionary<int, GameDef.ShopWeaponDefine> ShopWeapons = new Dictionary<int, GameDef.ShopWeaponDefine>();
    //炸弹界面
    private Dictionary<int, GameDef.ShopBombDefine> ShopBombs = new Dictionary<int, GameDef.ShopBombDefine>();

    public ShopPanel( Transform coinTrans ) {
        CoinPanel_ = coinTrans.gameObject;
        CoinPanel_.SetActive( false );
        CoinPrefab_ = Resources.Load<GameObject>( "Elements/CoinItem" );
        CoinParent_ = coinTrans.Find( "Bg/Grid" ); 
        // The grid stays inactive until ShowCoinPanel.
        CoinParent_.gameObject.SetActive( false );
        Coins = GlobalConfig.GetProtoCoins();
        ShopWeapons = GlobalConfig.GetShopWeaponInfosByProto();
        ShopBombs = GlobalConfig.GetShopBombsInfosByProto();

        Utility.AddButtonListener( coinTrans.Find( "BackBtn" ), CloseCoinPanel );
    }

    /// <summary>
    /// Each call creates one child per coin definition, added to any children already under the
    /// grid.
    /// </summary>
    public void InitItems() {
        foreach ( int index in Coins.Keys ) {
            GameObject obj = GameObject.Instantiate( CoinPrefab_ );
            Utility.AddChild( CoinParent_.gameObject, obj, false );
            CoinItem item = new CoinItem( Coins[index], obj );
            item.InitCoinItem();
        }
    }

    public void ShowCoinPanel() {
        CoinPanel_.SetActive( true );
        CoinParent_.gameObject.SetActive( true );
        Global.Instance.ShowAllmoney();
    }

    private void CloseCoinPanel() {
        CoinPanel_.SetActive( false );
        CoinParent_.gameObject.SetActive( false );
        // The money bar is hidden on close only when a StartSceneUI instance exists; the VIP panel
        // is closed in every case.
        if ( StartSceneUI.Instance != null ) {
            Global.Instance.HideAllMoney();
        }
        Global.Instance.VipPanel_.CloseVip();
    }
}
