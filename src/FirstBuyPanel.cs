/*
 * Hidden popup that shows the first-purchase coin reward as "+N" text. The reward is read once in
 * the constructor, and ShowPanel writes the text and shows the panel. Both buttons and ClosePanel
 * only hide it.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstBuyPanel
{
    private GameObject Panel_;
    private Text GetNum_;
    private GameObject GoShopBtn_;
    private GameObject CloseByClickSceen_;
    private int Reword_;

    public FirstBuyPanel(Transform trans)
    {
        Panel_ = trans.gameObject;
        Panel_.SetActive(false);
        GetNum_ = trans.Find("Left/Text").GetComponent<Text>();
        GoShopBtn_ = trans.Find("GoShopBtn").gameObject;
        Utility.AddButtonListener(GoShopBtn_.transform, OnGoShopBtnClick);
        CloseByClickSceen_ = trans.Find("Close").gameObject;
        Utility.AddButtonListener(CloseByClickSceen_.transform, OnCloseBtnClick);
        Reword_ = Def.Player.FirstBuyGetCoin;
    }

    public void ShowPanel()
    {
        GetNum_.text = "+" + Reword_.ToString();
        Panel_.SetActive(true);
    }

    public void ClosePanel()
    {
        Panel_.SetActive(false);
    }

    /// <summary>
    /// Only hides the panel; nothing else happens here.
    /// </summary>
    private void OnGoShopBtnClick()
    {
        Panel_.SetActive(false);
    }

    private void OnCloseBtnClick()
    {
        Panel_.SetActive(false);
    }
}
