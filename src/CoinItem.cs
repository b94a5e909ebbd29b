/*
 * One entry in the coin shop. It binds a coin config to a UI object, shows its icon, amount and
 * price, and starts a purchase through the SDK when tapped. The constructor only caches child
 * components and registers the click, so InitCoinItem must be called to fill them.
 */
using UnityEngine;
using UnityEngine.UI;


public class CoinItem
{
    public GameDef.CoinDefine CoinItems;
    private GameObject CoinGo_;
    private Image Icon_;
    private Text NeedMoney_;
    private Text Price_;

    public int AddCoin_;

    public CoinItem(GameDef.CoinDefine item,GameObject coin)
    {
        CoinItems = item;
        CoinGo_ = coin;

        Icon_ = CoinGo_.transform.Find("Icon").GetComponent<Image>();
        NeedMoney_ = CoinGo_.transform.Find("Rmb").GetComponent<Text>();
        Price_ = CoinGo_.transform.Find("Price").GetComponent<Text>();
        Utility.AddButtonListener(CoinGo_.transform, OnClick);
    }

    public void OnClick()
    {
        // Each of IDs 1 to 6 maps to a fixed product index and amount. The coin count passed along
        // is looked up from the proto coin config by the same ID. Any other ID does nothing.
        switch (CoinItems.ID)
        {
            case 1:
                SDKControl.Instance.Purchase(Def.Lajiao.Index1, 6, 1, GlobalConfig.GetProtoCoinById(1).Num);
                break;
            case 2:
                SDKControl.Instance.Purchase(Def.Lajiao.Index2, 12, 1, GlobalConfig.GetProtoCoinById(2).Num);
                break;
            case 3:
                SDKControl.Instance.Purchase(Def.Lajiao.Index3,30,1, GlobalConfig.GetProtoCoinById(3).Num);
                break;
            case 4:
                SDKControl.Instance.Purchase(Def.Lajiao.Index4, 50, 1, GlobalConfig.GetProtoCoinById(4).Num);
                break;
            case 5:
                SDKControl.Instance.Purchase(Def.Lajiao.Index5, 68, 1, GlobalConfig.GetProtoCoinById(5).Num);
                break;
            case 6:
                SDKControl.Instance.Purchase(Def.Lajiao.Index6, 128, 1, GlobalConfig.GetProtoCoinById(6).Num);
                break;
        }
    }


    public void InitCoinItem()
    {
        Icon_.sprite = SpriteManager.Instance.GetSprite(CoinItems.Icon);
        // Resizes the image to the new sprite's native pixel size.
        Icon_.SetNativeSize();
        NeedMoney_.text = CoinItems.Num.ToString();
        Price_.text ="a"+ CoinItems.Price.ToString();
    }
}
