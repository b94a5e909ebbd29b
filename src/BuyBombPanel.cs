/*
 * Popup for buying a shop bomb bundle. The constructor hides the panel and wires its buttons.
 * ShowBuyBombPanel stores the bundle ID and fills the icon and texts from that ID's config entry.
 * Confirm charges gold and grants items. The confirm button reads ID_, so ShowBuyBombPanel must
 * run first for it to act on the right bundle.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyBombPanel
{

    private GameObject Panel_;
    private GameObject NoMoney_;
    private GameObject SureBuy_;
    private GameObject CancelBuy_;
    private GameObject Mask_;

    private Image Icon_;
    private UILocalizer Info_;
    private UILocalizer Name_;
    private Text Num_;
    private Text Price_;
    private int ID_;
    /// <summary>
    /// Bought bundles are always added to this item ID.
    /// </summary>
    private int ItemID_ = 1;
    private int NO_COIN_ID = 16;

    public BuyBombPanel(Transform trans)
    {
        Panel_ = trans.gameObject;
        Panel_.SetActive(false);
        NoMoney_ = trans.Find("HaveNoMoney").gameObject;
        SureBuy_ = trans.Find("SureBuutton").gameObject;
        Mask_ = trans.Find("Mask").gameObject;       
        // The mask behind the panel closes it, just like the cancel button.
        Utility.AddButtonListener(Mask_.transform, OnCancelClick);
        Utility.AddButtonListener(SureBuy_.transform, OnSureClick);
        CancelBuy_ = trans.Find("CancelButton").gameObject;
        Utility.AddButtonListener(CancelBuy_.transform, OnCancelClick);

      
        Icon_ = trans.Find("Icon").GetComponent<Image>();
        Info_ = trans.Find("ItemInfo").GetComponent<UILocalizer>();
        Name_ = trans.Find("Spend/Text").GetComponent<UILocalizer>();
        Num_ = trans.Find("Num").GetComponent<Text>();
        Price_ = trans.Find("Spend/Text").GetComponent<Text>();
    }

    public void ShowBuyBombPanel(int id)
    {
        ID_ = id;
        Panel_.SetActive(true);
        Init();     
    }

    private void Init()
    {
        GameDef.ShopBombDefine define = GlobalConfig.GetShopBombDefineByID(ID_);
        Icon_.sprite =  SpriteManager.Instance.GetSprite(define.Icon);
        Info_.Apply(define.Info);
        Name_.Apply(define.Name);
        Num_.text =define.Num.ToString();
        Price_.text = define.Price.ToString();
    }

    private void OnSureClick()
    {
        GameDef.ShopBombDefine define = GlobalConfig.GetShopBombDefineByID(ID_);
        // ChangeGold gets the negative price, and its boolean result picks the branch. On failure
        // the panel stays open, a dialog is shown and no items are added.
        if (PlayerSys.Instance.ChangeGold(-define.Price))
        {
            TDGAItem.OnPurchase("商城购买炸弹:" + define.Num + "个", 1, define.Price);
            PlayerSys.Instance.ChangeItemNum(ItemID_, define.Num);
            Panel_.SetActive(false);
        }
        else
        {
            Global.Instance.ShowDialog(NO_COIN_ID);
        }
    }

    private void OnCancelClick()
    {
        Panel_.SetActive(false);
    }

}
