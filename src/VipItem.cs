/*
 * Fills one VIP tier card with the bonuses configured for the VIP level passed in, and colours its
 * text by comparing that tier with the player's current VIP level. The constructor loads the VIP
 * config, caches the card's texts and sets the three colours. It then calls Init for content and
 * visibility, and TextColorControll for colours. Both read PlayerSys only at construction time, so
 * the card does not refresh if the player's level changes later.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDef;
using Utils;
using System.Collections.Generic;

public class VipItem

{
    private GameObject HaveBuy_;

    private Text WeaponPro_;
    private Text BombNum_;

    private Text DiamondNum_;
    private Text WeaponTitle_;
    private Text BombTitle_;
    private Text DiamondTitle_;

    private GameObject Bomb_;
    private GameObject Diamond_;

    private int VipLevel_;

    private Color Yellow_;
    private Color Blue_;
    private Color Orange_;
    Dictionary<int, VIPDefine> VipDefines = new Dictionary<int, VIPDefine>();

    public VipItem(Transform trans, int vipLevel)
    {
        VipDefines = GlobalConfig.GetVipInfos();
        VipLevel_ = vipLevel;
        HaveBuy_ = trans.Find("HaveBuy").gameObject;

        WeaponPro_ = trans.Find("Weapon/Add").GetComponent<Text>();
        BombNum_ = trans.Find("Bomb/Add").GetComponent<Text>();
        DiamondNum_ = trans.Find("Diamond/Add").GetComponent<Text>();

        Bomb_ = trans.Find("Bomb").gameObject;
        Diamond_ = trans.Find("Diamond").gameObject;

        WeaponTitle_ = trans.Find("Weapon/Text").GetComponent<Text>();
        BombTitle_ = trans.Find("Bomb/Text").GetComponent<Text>();
        DiamondTitle_ = trans.Find("Diamond/Text").GetComponent<Text>();

        Blue_ = new Color32(129, 248, 255, 255);
        Yellow_ = new Color32(255, 255, 104, 255);
        Orange_ = new Color32(251, 213, 3, 255);
        Init();

        TextColorControll();
    }

    private void Init()
    {
        // Tiers below 5 hide the diamond row; tiers 5 and up also show GiftCoin.
        if (VipLevel_ < 5)
        {
            Diamond_.SetActive(false);
            // Converts the multiplier to a rounded percentage. For example, PropertyAdd 1.15 gives
            // 0.15 * 100 + 0.5 = 15.5, which truncates to 15 and is shown as "+15%".
            WeaponPro_.text = "+" + (int)((VipDefines[VipLevel_].PropertyAdd - 1) * 100 + 0.5f) + "%";
        }
        else
        {
            Diamond_.SetActive(true);
            WeaponPro_.text = "+" + (int)((VipDefines[VipLevel_].PropertyAdd - 1) * 100 + 0.5f) + "%";
            DiamondNum_.text = VipDefines[VipLevel_].GiftCoin.ToString();
        }

        if (VipLevel_ < 3)
        {
            Bomb_.SetActive(false);
        }
        else
        {
            Bomb_.SetActive(true);
            // Tiers 3 and up show the first gift item's count, so their GiftItems must hold at
            // least one entry.
            BombNum_.text = "+" + VipDefines[VipLevel_].GiftItems[0].Num.ToString();
        }

        //当前等级展示已购买
        if (VipLevel_ == PlayerSys.Instance.GetVipLevel())
        {
            HaveBuy_.SetActive(true);
        }
        else
        {
            HaveBuy_.SetActive(false);
        }
    }

    //字体颜色控制
    private void TextColorControll()
    {
        int num = PlayerSys.Instance.GetVipLevel();
   

        
        // Tiers at or below the player's level use yellow for both titles and numbers; higher
        // tiers use orange titles and blue numbers.
        if (VipLevel_<=num )
        {

            TitleTextColor(Yellow_);
            NumColor(Yellow_);
 
        }
        else
        {
            TitleTextColor(Orange_);
            NumColor(Blue_);

        }
    }

    private void TitleTextColor(Color color)
    {
        WeaponTitle_.color = color;
        BombTitle_.color = color;
        DiamondTitle_.color = color;
    }

    private void NumColor(Color color)
    {
        WeaponPro_.color = color;
        BombNum_.color = color;
        DiamondNum_.color = color;
    }
}
