/*
 * Controls the VIP screen. ShowVip opens the panel and the money display, rebuilds one VipItem per
 * child of Vip/VipItem, and updates the progress bar toward the next VIP level from the player's
 * total recharge. Closing hides the panel and the money display again. The shop button closes the
 * panel before asking Global to open the shop. The constructor must run first, since it caches the
 * children and VIP config that the other methods use.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using GameDef;
public class VipPanel
{
    private GameObject Panel_;
    private GameObject Vip_;
    private GameObject GoShopBtn_;
    private Transform VipItemParent_;

    //vip界面条框中的显示
    private Image CurrentLevel_;
    private Image NextLevel_;
    private Text CurrentDia_;
    private Text NextDia_;
    private GameObject Silder_;
    private Image VipSlider_;

    //vip等级 
    private int NowVipLevel_;
    private int MaxVipLevel_;
    
    //钻石数量
    private int HaveCostDia_;
    private int NextCostDia_;



    public List<VipItem> VipItems = new List<VipItem>();
    Dictionary<int, VIPDefine> VipDefines = new Dictionary<int, VIPDefine>();
    public VipPanel( Transform trans)
    {
        VipDefines = GlobalConfig.GetVipInfos();
        Panel_ = trans.gameObject;
        Panel_.SetActive(false);
        Vip_ = trans.Find("Vip").gameObject;
        Vip_.SetActive(false);
        VipItemParent_ = trans.Find("Vip/VipItem");

        GoShopBtn_ = trans.Find("Vip/GoShopBtn").gameObject;
        Utility.AddButtonListener(GoShopBtn_.transform, OnGoShopBtnClick);


        
        Silder_ = trans.Find("Vip/Slider").gameObject;
        VipSlider_ = trans.Find("Vip/Slider/Slider/Fill").GetComponent<Image>();
        CurrentLevel_ = trans.Find("Vip/Slider/CurrentLevel/Num").GetComponent<Image>();
        NextLevel_= trans.Find("Vip/Slider/NextLevel/Num").GetComponent<Image>();
        CurrentDia_=trans.Find("Vip/Slider/Diamond/CurrentDia").GetComponent<Text>();
        NextDia_ = trans.Find("Vip/Slider/Diamond/NextDia").GetComponent<Text>();

        // This is a fixed cap: at or above this level, UpdateSliderInfo hides the progress bar and
        // returns early.
        MaxVipLevel_ = 5;
    }

//展示Vip折扣展示面板
    public void ShowVip()
    {
        Panel_.SetActive(true);
        Vip_.SetActive(true);
        Global.Instance.ShowAllmoney();
        InitVipPanelInfo();
        UpdateSliderInfo();
    }

    //初始化 条目
    private void InitVipPanelInfo() 
    {
        NowVipLevel_ = PlayerSys.Instance.GetVipLevel();

        //初始化条目数据
        VipItems.Clear();
        // Child i is looked up by the name "VipItem" + (i + 1) and given VIP level i + 1, so the
        // children must be named VipItem1, VipItem2 and so on, up to their count. The list is
        // rebuilt on each ShowVip.
        for (int i=0;i<VipItemParent_.childCount;i++)
        {
            VipItem VipItem = new VipItem(VipItemParent_.transform.Find("VipItem" + (i + 1)),i+1);
            VipItems.Add(VipItem);
        }
    }


    private void UpdateSliderInfo() 
    { 
        if(NowVipLevel_>=MaxVipLevel_)
        {
            Silder_.SetActive(false);
            return;
        }
        //当前花费钻石
        HaveCostDia_ = PlayerSys.Instance.GetAllChargeCoinNum();
        NextCostDia_ = 0;
        if (NowVipLevel_==0)
        {
           NextCostDia_=VipDefines[NowVipLevel_+1].AllRechargeCoinNum;
          
        }
        else
        {
            // For levels above 0 the target is cumulative: it sums AllRechargeCoinNum over every
            // entry whose Level is at most the next level. For example, entries of 100, 200 and
            // 300 for levels 1 to 3, with current level 2, give a target of 600.
            foreach(var key in VipDefines.Keys)
            {
                if (VipDefines[key].Level <= NowVipLevel_ + 1)
                {
                    NextCostDia_ += VipDefines[key].AllRechargeCoinNum;
                }
            }
        }

        Silder_.SetActive(true);
        CurrentLevel_.sprite = SpriteManager.Instance.GetSprite("Vip" + NowVipLevel_);

        NextLevel_.sprite = SpriteManager.Instance.GetSprite("Vip" + (NowVipLevel_+1));
        CurrentDia_.text = HaveCostDia_.ToString();
        NextDia_.text = NextCostDia_.ToString();
        // The fill fraction is recharge so far divided by the target; for example, 300 of 600
        // gives 0.5. Image.fillAmount clamps values above 1.
        VipSlider_.fillAmount = (float)HaveCostDia_ / NextCostDia_;
    }

    //关闭折扣展示面板
    public void CloseVip()
    {
        Vip_.SetActive(false);
        Panel_.SetActive(false);
        Global.Instance.HideAllMoney();
    }

    //按钮事件
    void OnGoShopBtnClick()
    {
        CloseVip();
        Global.Instance.GoToShop();

        
    }

}
