/*
 * Drives the pre-fight screen. Awake binds the HUD buttons, builds one item entry per item
 * definition, shows the fortification buttons the player has unlocked and spawns the two player
 * models; Start then picks the tutorial guide to run and may start the fight at once.
 * Fortification state is read on demand from the player's package through
 * GetNowFortificationByType, which turns a fortification type into the definition ID the player
 * currently holds, and IsUnlock, InitFortification and the click handlers all build on it. Most
 * click handlers first check the active guide and return early so the guide keeps the player on
 * its own target. Play spends energy before the fight begins.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Ready : MonoBehaviour
{
    private GameObject PlayButton_;
    private GameObject Box_;
    private GameObject Lurker_;
    private GameObject Stone_;
    private GameObject Seaweed_;

    private GameObject ItemParent_;
    public WeaponPanel WeaponPanel_;
    private GameObject WeaponBtn_;
   
    private UILocalizer WeaponRackLocalizer_ = null;

    /// <summary>
    /// Fortification definitions keyed by ID; every package ID looked up below must be a key here,
    /// or the indexer throws KeyNotFoundException.
    /// </summary>
    public Dictionary<int, GameDef.FortificationDefine> FortificationDef_ = new Dictionary<int, GameDef.FortificationDefine>();
    /// <summary>
    /// Maps each fortification type to its HUD button. It is filled in Awake, and its entries are
    /// what InitFortification and ReturnCanUpgradeFortification walk.
    /// </summary>
    private Dictionary<GameDef.FortificationType, GameObject> FortificationList_ = new Dictionary<GameDef.FortificationType, GameObject>();

    /// <summary>
    /// Item entries keyed by item definition ID, one per definition, filled by InitItem.
    /// </summary>
    public Dictionary<int, ItemElement> Items = new Dictionary<int, ItemElement>();
    private GameObject LeftPlayerParent_;
    private GameObject RightPlayerParent_;
    /// <summary>
    /// Keys passed to WeaponRackLocalizer_.Apply in Start: 1013 when the test that makes
    /// OnWeaponPanelClick return early holds, 1012 otherwise.
    /// </summary>
    private int WeaponNullIndex_ = 1012;
    private int WeaponIndex_ = 1013;
    /// <summary>
    /// Seconds ShowInfo keeps its object visible.
    /// </summary>
    const float SHOWINFOTIMES = 1f;
    public PopupPanel PopupPanel_;
    /// <summary>
    /// The last Ready to run Awake; a second instance would replace it.
    /// </summary>
    public static Ready Instance;

    Text Level_;
    private void Awake()
    {
        Instance = this;
        FortificationDef_ = GlobalConfig.GetProtoFortifications();
        PlayButton_ = transform.Find("CanvasHUD/Play").gameObject;
        Utility.AddButtonListener(PlayButton_.transform, OnPlayButtonClick);

        // Child names do not follow type order: 1 is Building, 2 Seaweed, 3 Peg and 4 Stone. Each
        // button starts hidden, and InitFortification shows only those that are unlocked.
        Box_ = transform.Find("CanvasHUD/Fortification/1").gameObject;
        Utility.AddButtonListener(Box_.transform, OnBoxClick);
        FortificationList_.Add(GameDef.FortificationType.Building, Box_);
        Box_.SetActive(false);

        Lurker_ = transform.Find("CanvasHUD/Fortification/3").gameObject;
        Utility.AddButtonListener(Lurker_.transform, OnLurkerClick);
        FortificationList_.Add(GameDef.FortificationType.Peg, Lurker_);
        Lurker_.SetActive(false);

        Seaweed_ = transform.Find("CanvasHUD/Fortification/2").gameObject;
        Utility.AddButtonListener(Seaweed_.transform, OnSeaweedClick);
        FortificationList_.Add(GameDef.FortificationType.Seaweed, Seaweed_);
        Seaweed_.SetActive(false);

        Stone_ = transform.Find("CanvasHUD/Fortification/4").gameObject;
        Utility.AddButtonListener(Stone_.transform, OnStoneClick);
        FortificationList_.Add(GameDef.FortificationType.Stone, Stone_);
        Stone_.SetActive(false);

        ItemParent_ = transform.Find("CanvasHUD/ReadyItem/Bg/Grid").gameObject;
        // InitFortification runs only after all four buttons are in FortificationList_, because it
        // walks nothing but that dictionary.
        InitItem();

        InitFortification();

        // Panels are built from their Canvas children; WeaponRackLocalizer_ is the rack label that
        // Start fills.
        WeaponPanel_ = new WeaponPanel(transform.Find("Canvas/WeaponPanel"));
        WeaponBtn_ = transform.Find("CanvasHUD/Weapon").gameObject;
        Utility.AddButtonListener(WeaponBtn_.transform, OnWeaponPanelClick);
        WeaponRackLocalizer_ = WeaponBtn_.transform.Find("weapon").GetComponent<UILocalizer>();




        LeftPlayerParent_ = transform.Find("2D/LeftPlayer").gameObject;
        RightPlayerParent_ = transform.Find("2D/RightPlayer").gameObject;

        InitPlayer();
        PopupPanel_ = new PopupPanel(transform.Find("Canvas/PopupPanel"));
        Level_ = transform.Find("CanvasHUD/Level/level").GetComponent<Text>();
        // The level label shows the current level's ID number.
        Level_.text = FightService.Instance.NowLevel.ID.ToString();
        Global.Instance.SetEnergyActive(true);
        Global.Instance.ShowAllmoney();
    }
    private void Start()
    {
        
        // Fixes the visible width at 12.8 world units, because width = 2 * size * aspect. For
        // 1080x1920 the aspect is 0.5625 and the size is 11.38. The float cast avoids integer
        // division, which would give an aspect of 0 in portrait.
        Camera.main.orthographicSize = 6.4f / ((float)Screen.width / Screen.height);
        // The Login track is started only when music is on and a different track is playing, so
        // coming back here with it already playing does not restart it.
        if (AudioControl.Instance.IsPlayMusic && AudioControl.Instance.GetNowMusicType() != AudioControl.MusicType.Login)
        {
            AudioControl.Instance.PlayMusic(AudioControl.MusicType.Login,true);
        }
        // Only the first matching tutorial in this else-if chain starts, each only if not yet
        // completed: level 1 runs MoveAndBuild, level 2 runs Fury, the level after the Baby item's
        // LockLevel runs BuyItem, and the level one above the BrassKnuckles enum value runs
        // ChangeWeapon.
        if (FightService.Instance.NowLevel.ID == 1 && !PlayerSys.Instance.IscompleteGuide(GuideSys.GuideType.MoveAndBuild))       //新手引导
        {
            GuideSys.Instance.BeginGuide(GuideSys.GuideType.MoveAndBuild);
        }
        else if (FightService.Instance.NowLevel.ID == 2 && !PlayerSys.Instance.IscompleteGuide(GuideSys.GuideType.Fury))
        {
            GuideSys.Instance.BeginGuide(GuideSys.GuideType.Fury);
        }
        else if (FightService.Instance.NowLevel.ID == GlobalConfig.GetProtoItemById((int)GameDef.Items.Baby).LockLevel + 1 && !PlayerSys.Instance.IscompleteGuide(GuideSys.GuideType.BuyItem))
        {

            GuideSys.Instance.BeginGuide(GuideSys.GuideType.BuyItem);
            // The hand goes to the target's offset from the camera's XY, times 100, the same
            // conversion used for every guide hand here. Example: target at (3, 2, 0) and camera
            // at (1, 1, -10) give (2, 1, 0) * 100 = (200, 100, 0). FinishOneStep is called right
            // after the hint appears.
            Global.Instance.ShowGuideHand((this.transform.Find("CanvasHUD/ReadyItem").position - new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0)) * 100, true, true);
            Global.Instance.ShowGuideText((int)Global.Text.BuyItemGuideTipOne, Global.TextDir.MidTop, false);
            GuideSys.Instance.FinishOneStep();
        }
        else if (FightService.Instance.NowLevel.ID==((int)GameDef.WEAPON.BrassKnuckles)+1 && !PlayerSys.Instance.IscompleteGuide(GuideSys.GuideType.ChangeWeapon))
        {
            GuideSys.Instance.BeginGuide(GuideSys.GuideType.ChangeWeapon);
            Global.Instance.ShowGuideHand((WeaponBtn_.gameObject.transform.position - new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0)) * 100, true, true);
            Global.Instance.ShowGuideText((int)Global.Text.ChangeWeaponGuideTipOne, Global.TextDir.MidTop, false);
            GuideSys.Instance.FinishOneStep();
        }

        // Checked apart from the chain above, so it can begin even when one of those guides also
        // began here. It runs only when some fortification can be upgraded right now.
        if (!PlayerSys.Instance.IscompleteGuide(GuideSys.GuideType.FortificationDetails))
        {
            GameObject CanUpgrade_ = ReturnCanUpgradeFortification();
            if (CanUpgrade_ != null)
            {
                GuideSys.Instance.BeginGuide(GuideSys.GuideType.FortificationDetails);
                Global.Instance.ShowGuideHand((CanUpgrade_.transform.position - new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0)) * 100, true, true);
                Global.Instance.ShowGuideText((int)Global.Text.FortificationDetailsGuideTipTwo, Global.TextDir.MidTop, false);
                GuideSys.Instance.FinishOneStep();
            }
        }
        // Same condition that makes OnWeaponPanelClick return early, so the rack label uses key
        // 1013 exactly when that check blocks the button.
        if (!PlayerSys.Instance.IscompleteGuide(GuideSys.GuideType.ChangeWeapon) && GuideSys.Instance.GuideTypeInst != GuideSys.GuideType.ChangeWeapon &&PlayerSys.Instance.GetWeaponSeriesList().Count < 2)
        {
            WeaponRackLocalizer_.Apply(WeaponIndex_);
        }
        else
        {
            WeaponRackLocalizer_.Apply(WeaponNullIndex_);
        }
        // A player whose highest level is below 2 goes straight to the fight; OnPlayButtonClick
        // still applies its guide and energy checks.
        if (PlayerSys.Instance.GetMaxLevel() < 2)
        {
            OnPlayButtonClick();
        }
    }
    /// <summary>
    /// 初始化道具
    /// </summary>
    private void InitItem()
    {
        // The prefab is loaded once and instantiated once per definition, each copy parented under
        // the grid.
        GameObject reward = Resources.Load<GameObject>("Elements/Item");
        Dictionary<int, GameDef.ItemDefine> ItemProto = GlobalConfig.GetProtoItems();
        foreach (int id in ItemProto.Keys)
        {
            GameObject gameObject = GameObject.Instantiate(reward);
            Utility.AddChild(ItemParent_.gameObject, gameObject, false);
            ItemElement item = new ItemElement(ItemProto[id], gameObject);
            // Add throws if an ID is already present, so InitItem must run only once per Ready.
            Items.Add(id, item);
            item.SetInfo();
        }
    }

    private void OnPlayButtonClick()
    {
        // During the FortificationDetails or BuyItem guide Play does nothing, which keeps the
        // player on the guided target.
        if (GuideSys.Instance.GuideTypeInst== GuideSys.GuideType.FortificationDetails)
        {
            return;
        }
        if(GuideSys.Instance.GuideTypeInst== GuideSys.GuideType.BuyItem)
        {
            return;
        }
        // ReduceEnergy reports whether energy was spent. Only then is the HUD hidden and the fight
        // begun; otherwise the no-energy prompt shows.
        if (PlayerSys.Instance.ReduceEnergy())
        {
            HideGameobjectAfterClickPlay();
            Fight.Instance.BeginFight();
        }
        else
        {
            Global.Instance.ShowNoEnergy();
        }
    }  
    /// <summary>
    /// Coroutine that shows GO for SHOWINFOTIMES (1 second) and then hides it; it has to be run
    /// with StartCoroutine, since calling it alone does not execute the body.
    /// </summary>
    private IEnumerator ShowInfo(GameObject GO)
    {
        GO.gameObject.SetActive(true);
        yield return new WaitForSeconds(SHOWINFOTIMES);
        GO.gameObject.SetActive(false);
    }

    private void HideGameobjectAfterClickPlay()
    {

        AudioControl.Instance.PlaySound(AudioControl.SounType.Start);
        Global.Instance.HideAllMoney();
        PlayButton_.SetActive(false);
        Global.Instance.SetEnergyActive(false);
    }
    /// <summary>
    /// id must be a key of FortificationDef_. The upgrade is applied by that definition's type. On
    /// success the popup, the button sprite and the popup's details are refreshed, with the current
    /// ID looked up again after the upgrade instead of reusing id. InitFortification then
    /// recomputes every Upgrade marker.
    /// </summary>
    public void OnUpgradeBtnClick(int id)
    {
        if (PlayerSys.Instance.UpGradeFortification(FortificationDef_[id].Type))
        {
            PopupPanel_.UpgradeFortifictaion();
            UpdateFortificationShow(FortificationDef_[id].Type, id);
            int nowFortificationId = GetNowFortificationByType(FortificationDef_[id].Type);
            PopupPanel_.RefreshFortification(nowFortificationId);
            InitFortification();
        }
    }
    /// <summary>
    /// Box, Stone and Seaweed are blocked during the FortificationDetails, BuyItem and ChangeWeapon
    /// guides; otherwise the popup opens with the player's current definition of that type.
    /// </summary>
    private void OnBoxClick()
    {
        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.FortificationDetails)
        {
            return;
        }
        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.BuyItem)
        {
            return;
        }
        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.ChangeWeapon)
        {
            return;
        }
        // The ID is passed on unchecked, so a type missing from the package reaches the popup as
        // Def.None.
        int nowFortificationId = GetNowFortificationByType(GameDef.FortificationType.Building);
        PopupPanel_.InitFortification(nowFortificationId);
    }

    private void OnLurkerClick()
    {
        // Unlike the other fortification buttons, Peg is not blocked by the FortificationDetails
        // guide. At its Click step the hint is cleared and the step finished, and the popup then
        // opens as usual.
        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.FortificationDetails&& GuideSys.Instance.Step==(int)GuideSys.FortificationDetails.Click)
        {
            Global.Instance.HintGuideHand();
            Global.Instance.HintGuideText(false);
            GuideSys.Instance.FinishOneStep();
        }
        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.BuyItem)
        {
            return;
        }
        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.ChangeWeapon)
        {
            return;
        }


        int nowFortificationId = GetNowFortificationByType(GameDef.FortificationType.Peg);
        PopupPanel_.InitFortification(nowFortificationId);
    }

    private void OnStoneClick()
    {
        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.FortificationDetails)
        {
            return;
        }
        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.BuyItem)
        {
            return;
        }
        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.ChangeWeapon)
        {
            return;
        }
        int nowFortificationId = GetNowFortificationByType(GameDef.FortificationType.Stone);
        PopupPanel_.InitFortification(nowFortificationId);
    }

    private void OnSeaweedClick()
    {
        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.FortificationDetails)
        {
            return;
        }
        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.BuyItem)
        {
            return;
        }
        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.ChangeWeapon)
        {
            return;
        }
        int nowFortificationId = GetNowFortificationByType(GameDef.FortificationType.Seaweed);
        PopupPanel_.InitFortification(nowFortificationId);
    }

    /// <summary>
    /// Uses the first package entry of this type. Example: with UnlockLevelNum 3, a GetMaxLevel of
    /// 2 means locked and 3 means unlocked. A type with no package entry counts as locked.
    /// </summary>
    private bool IsUnlock(GameDef.FortificationType type)
    {
        List<int> packageFortifycaion = PlayerSys.Instance.GetPackage();
        for (int i = 0; i < packageFortifycaion.Count; i++)
        {
            if (type == FortificationDef_[packageFortifycaion[i]].Type)
            {
                if (PlayerSys.Instance.GetMaxLevel() < FortificationDef_[packageFortifycaion[i]].UnlockLevelNum)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Returns the button of the first type, in the dictionary's enumeration, whose next level
    /// exists and whose cost and level requirement the player meets; returns null if there is none.
    /// </summary>
    private GameObject ReturnCanUpgradeFortification()
    {
        foreach (KeyValuePair<GameDef.FortificationType, GameObject> kvp in FortificationList_)
        {
            int nowLevelFortificationId = GetNowFortificationByType(kvp.Key);
            // A negative ID means the player holds no fortification of this type.
            if (nowLevelFortificationId < 0)
            {
                continue;
            }
            GameDef.FortificationDefine defNext = GlobalConfig.GetProtoFortificationByTypeAndLevel(FortificationDef_[nowLevelFortificationId].Type, FortificationDef_[nowLevelFortificationId].Level + 1);
            // No definition for the next level means this type is already at its top level.
            if(defNext==null)
            {
                continue;
            }
            // Example: a next level costing 300 coins with UpGradeLevel 4 is chosen once the
            // player has at least 300 gold and GetMaxLevel is at least 4.
            if (PlayerSys.Instance.GetGoldNum() >= defNext.UpgradeNeedCoin && PlayerSys.Instance.GetMaxLevel() >= defNext.UpGradeLevel)
            {
                return kvp.Value;
            }
        }
        return null;
    }
    /// <summary>
    /// Refreshes each button from the player's package. Types with no entry are skipped and keep
    /// their current active state, locked ones are hidden, and unlocked ones get the current
    /// level's sprite at native size plus an Upgrade marker.
    /// </summary>
    private void InitFortification()
    {
        foreach (KeyValuePair<GameDef.FortificationType, GameObject> kvp in FortificationList_)
        {
            int nowLevelFortificationId = GetNowFortificationByType(kvp.Key);
            if (nowLevelFortificationId < 0)
            {
                continue;
            }
            Image image = kvp.Value.transform.Find("Image").GetComponent<Image>();
            int level = FortificationDef_[nowLevelFortificationId].Level;
            if (IsUnlock(kvp.Key))
            {
                image.sprite = SpriteManager.Instance.GetSprite(FortificationDef_[nowLevelFortificationId].FortificationImageName);
                image.SetNativeSize();
                kvp.Value.SetActive(true);
                GameDef.FortificationDefine upgradeFortificationDef = GlobalConfig.GetProtoFortificationByTypeAndLevel(kvp.Key, level + 1);
                // The Upgrade marker shows only below FortificationMaxLevel and once GetMaxLevel
                // reaches the next level's UpGradeLevel. The max-level test comes first, so at the
                // cap the next-level definition is never dereferenced.
                if (FortificationDef_[nowLevelFortificationId].Level >= Def.Player.FortificationMaxLevel || PlayerSys.Instance.GetMaxLevel() < upgradeFortificationDef.UpGradeLevel)
                {
                    kvp.Value.transform.Find("Upgrade").gameObject.SetActive(false);
                }
                else
                {
                    kvp.Value.transform.Find("Upgrade").gameObject.SetActive(true);
                }
            }
            else
            {
                // A locked type is hidden even if it was shown before.
                kvp.Value.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Returns the ID of the first package entry whose definition has this type, or Def.None when
    /// there is none; the callers that check it treat a negative result as absent.
    /// </summary>
    private int GetNowFortificationByType(GameDef.FortificationType type)
    {
        List<int> packageFortifycaion = PlayerSys.Instance.GetPackage();
        for (int i = 0; i < packageFortifycaion.Count; i++)
        {
            if (type == FortificationDef_[packageFortifycaion[i]].Type)
            {
                return FortificationDef_[packageFortifycaion[i]].ID;
            }
        }
        return Def.None;
    }
    /// <summary>
    /// Sets the button image of the given type to its current definition's sprite at native size;
    /// any type outside the four cases is ignored.
    /// </summary>
    private void UpdateFortificationShow(GameDef.FortificationType type, int id)
    {
        int nowFortificationId = GetNowFortificationByType(type);
        switch (type)
        {
            case GameDef.FortificationType.Building:
                Box_.transform.Find("Image").GetComponent<Image>().sprite = SpriteManager.Instance.GetSprite(FortificationDef_[nowFortificationId].FortificationImageName);
                Box_.transform.Find("Image").GetComponent<Image>().SetNativeSize();
                break;
            case GameDef.FortificationType.Peg:
                Lurker_.transform.Find("Image").GetComponent<Image>().sprite = SpriteManager.Instance.GetSprite(FortificationDef_[nowFortificationId].FortificationImageName);
                Lurker_.transform.Find("Image").GetComponent<Image>().SetNativeSize();
                break;
            case GameDef.FortificationType.Seaweed:
                Seaweed_.transform.Find("Image").GetComponent<Image>().sprite = SpriteManager.Instance.GetSprite(FortificationDef_[nowFortificationId].FortificationImageName);
                Seaweed_.transform.Find("Image").GetComponent<Image>().SetNativeSize();
                break;
            case GameDef.FortificationType.Stone:
                Stone_.transform.Find("Image").GetComponent<Image>().sprite = SpriteManager.Instance.GetSprite(FortificationDef_[nowFortificationId].FortificationImageName);
                Stone_.transform.Find("Image").GetComponent<Image>().SetNativeSize();
                break;
            default:
                break;
        }
    }
    private void OnWeaponPanelClick()
    {
        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.FortificationDetails)
        {
            return;
        }
        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.BuyItem)
        {
            return;
        }
        // The weapon panel stays shut while the ChangeWeapon guide is incomplete and not running
        // and the player owns fewer than two weapon series; Start picks the rack label from the
        // same test.
        if (!PlayerSys.Instance.IscompleteGuide(GuideSys.GuideType.ChangeWeapon) && GuideSys.Instance.GuideTypeInst != GuideSys.GuideType.ChangeWeapon && PlayerSys.Instance.GetWeaponSeriesList().Count < 2)
        {
            return;
        }
        // At the ClickWeapon step of the ChangeWeapon guide the hint is cleared and the step
        // finished before the panel opens.
        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.ChangeWeapon&&GuideSys.Instance.Step==(int)GuideSys.ChangeWeapon.ClickWeapon)
        {
            Global.Instance.HintGuideHand();
            Global.Instance.HintGuideText(false);
            GuideSys.Instance.FinishOneStep();
        }
        WeaponPanel_.InitWeaponPanel();
    }

    /// <summary>
    /// Rebuilds both player models. The parents are cleared first; then each side instantiates its
    /// role prefab from Roles/Model and its weapon prefab from Roles/Gun, attaches the gun to the
    /// GunPos bone and plays the STANDARD animation. Each role prefab must contain that bone path,
    /// or Find returns null and the call fails.
    /// </summary>
    public void InitPlayer()
    {
        Utility.ClearChild(LeftPlayerParent_);
        Utility.ClearChild(RightPlayerParent_);

        GameDef.RoleGroupDefine roleGroupDefine = GlobalConfig.GetProtoRoleGroupByID(PlayerSys.Instance.GetNowRoleGroupId());
        GameDef.WeaponGroupDefine weaponGroupDefine = GlobalConfig.GetProtoWeaponGroupDefineById(PlayerSys.Instance.GetNowWeaponGroupId());
        // The left and right sides use the LeftID and RightID of the current role group and weapon
        // group.
        GameObject go = GameObject.Instantiate(Resources.Load<GameObject>("Roles/Model/" + GlobalConfig.GetProtoRoleById(roleGroupDefine.LeftID).PlayerResource));
        Utility.AddChild(LeftPlayerParent_, go, false);
        GameObject gun = GameObject.Instantiate(Resources.Load<GameObject>("Roles/Gun/" + GlobalConfig.GetProtoWeaponDefineById(weaponGroupDefine.LeftID).WeaponResource));
        Utility.AddChild(go.transform.Find("root/bone_spine/bone_armR/bone_arm02R/GunPos").gameObject, gun, false);
        go.GetComponent<RoleModelDefine>().Animatior.Play(Def.AnimationName.STANDARD);
        go = GameObject.Instantiate(Resources.Load<GameObject>("Roles/Model/" + GlobalConfig.GetProtoRoleById(roleGroupDefine.RightID).PlayerResource));
        Utility.AddChild(RightPlayerParent_, go, false);
        gun = GameObject.Instantiate(Resources.Load<GameObject>("Roles/Gun/" + GlobalConfig.GetProtoWeaponDefineById(weaponGroupDefine.RightID).WeaponResource));
        Utility.AddChild(go.transform.Find("root/bone_spine/bone_armR/bone_arm02R/GunPos").gameObject, gun, false);
        go.GetComponent<RoleModelDefine>().Animatior.Play(Def.AnimationName.STANDARD);
    }


}
