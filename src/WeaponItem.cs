/*
 * Drives one weapon group card in the weapon shop. It shows the group's left and right weapon
 * sprites, name, introduction and power bar, plus a status button that either opens the buy panel
 * or equips the group. The constructor caches children and config and wires the button, and Init
 * must be called afterwards to fill the card. UpdateEquipInfo switches between the price view for
 * locked groups and the equip label for unlocked ones. PlayAnimOnBuy is a coroutine for the unlock
 * animation after a purchase.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using UnityEngine.UI;
using GameDef;

//武器展示
public class WeaponItem
{

 
    private const int POWER_VALUE=50;   //计算武器威力展示
    private const int WEAPON_ONE = 1;
    private const int MAX_POWER = 20;		 //满威力值
 
    private Image _LeftWeaPonPic;       //左边的武器
    private Image _RightWeaponPic;        //右边的武器


    private int _WeaponGroupID;
    private UILocalizer _NameLocalizer_;
    private UILocalizer _IntroduceLocalizer_;
    private UILocalizer _EuipLocalizer;
    private Text _Price;
    private int _VipLevel;
    private GameObject _ButtonGo;
    private Image _PowerSlider;
    private Dictionary<int, WeaponGroupDefine> _WeaponGroups = new Dictionary<int, WeaponGroupDefine>();
    private Dictionary<int, WeaponDefine> _Weapons = new Dictionary<int, WeaponDefine>();
    private Dictionary<int, VIPDefine> _Vips = new Dictionary<int, VIPDefine>();

    /// <summary>
    /// These are localization ids for the status label: _EquiedID is applied when this group is the
    /// equipped one, and _EquipID otherwise.
    /// </summary>
    private int _EquiedID = 1017;
    private int _EquipID = 1018;
    private Animator _WeaponItemAnim;

    //构造函数
    public WeaponItem(GameObject weaponItem, Transform trans, int weaponGroupID)
    {
        _WeaponItemAnim = weaponItem.GetComponent<Animator>();
        _WeaponGroupID = weaponGroupID;
        _WeaponGroups = GlobalConfig.GetProtoWeaponGroupDefine();
        _Weapons = GlobalConfig.GetProtoWeaponDefine();
        _Vips = GlobalConfig.GetVipInfos();

        _LeftWeaPonPic = trans.Find("Left").GetComponent<Image>();
        _RightWeaponPic = trans.Find("Right").GetComponent<Image>();

        _Price = trans.Find("Status/Price/Price").GetComponent<Text>();
        _NameLocalizer_ = trans.Find("Name").GetComponent<UILocalizer>();
        _EuipLocalizer = trans.Find("Status/Equiped").GetComponent<UILocalizer>();
        

        _IntroduceLocalizer_= trans.Find("Intruduce/Text").GetComponent<UILocalizer>();


        //威力
        _PowerSlider = trans.Find("Power/BaseImage").GetComponent<Image>();
        _ButtonGo = trans.Find("Status").gameObject;
        // The lambda captures this card's group id, so each card's button acts only on its own
        // group.
        Utility.AddButtonListener(_ButtonGo.transform, () => { OnButtonClick(_WeaponGroupID); });
        _VipLevel = PlayerSys.Instance.GetVipLevel();
    }

    //初始化文本信息
    public void Init()
    {

        WeaponGroupDefine weaponGroupDefine = GlobalConfig.GetProtoWeaponGroupDefineById(_WeaponGroupID);

        _LeftWeaPonPic.sprite = SpriteManager.Instance.GetSprite(_Weapons[weaponGroupDefine.LeftID].WeaponResource);
        _LeftWeaPonPic.SetNativeSize();
        _RightWeaponPic.sprite = SpriteManager.Instance.GetSprite(_Weapons[weaponGroupDefine.RightID].WeaponResource);
        _RightWeaponPic.SetNativeSize();
        _NameLocalizer_.Apply(_WeaponGroups[_WeaponGroupID].NameId);
        _IntroduceLocalizer_.Apply(_WeaponGroups[_WeaponGroupID].Introduce);

//第一批武器默认是打开的，所以这里强制设置一下。
        if (_WeaponGroupID == WEAPON_ONE)
        {
            if (PlayerSys.Instance.GetWeaponLockStatus(WEAPON_ONE) == false)
            {
               
                _Price.transform.parent.gameObject.SetActive(false);
                _EuipLocalizer.gameObject.SetActive(true);
                PlayerSys.Instance.UnLockWeapon(WEAPON_ONE);
            }
        }
        UpdateEquipInfo();
        SetPowerInfo();
    }

    //设置武器威力
    void SetPowerInfo() 
    {
        // Power is scaled against MAX_POWER: a Power of 10 fills half the bar (10 / 20 = 0.5), and
        // values over 20 are clamped by fillAmount.
        _PowerSlider.fillAmount = _WeaponGroups[_WeaponGroupID].Power/(float)MAX_POWER;
    }
    
    //按钮点击事件
    void OnButtonClick(int id)
    {
        //购买
        if (PlayerSys.Instance.GetWeaponLockStatus(_WeaponGroupID) == false)
        {
            // When the group is locked, this opens the buy panel with the group's price and id.
            // This method does not unlock the group itself.
            Global.Instance.ShowBuyPanel(Global.BuyType.WeapanelWeapon, _WeaponGroups[_WeaponGroupID].Price, _WeaponGroupID);

        }
        //装备
        else
        {
          

            
            // If the group is unlocked and already equipped, nothing changes. Otherwise the group
            // becomes current, the label shows the equipped text, and then
            // WeaponPanel_.UpdateEuipInfo is called.
            if (PlayerSys.Instance.GetNowWeaponGroupId()==_WeaponGroupID)
            {
                Debug.Log("你已经装备了此武器");
                return;
            }
            PlayerSys.Instance.SetNowWeaponGroupId(_WeaponGroupID);
            _EuipLocalizer.Apply(_EquiedID);
            Ready.Instance.WeaponPanel_.UpdateEuipInfo();
        }
    }
    
 
    //根据是否装备显示对应的内容
    public void UpdateEquipInfo()
    {


        if (PlayerSys.Instance.GetWeaponLockStatus(_WeaponGroupID))
        {
            _WeaponItemAnim.Play(Def.AnimationName.WEAPON_UNLOCK);
            _Price.transform.parent.gameObject.SetActive(false);
            _EuipLocalizer.gameObject.SetActive(true);
            if (PlayerSys.Instance.GetNowWeaponGroupId()==_WeaponGroupID)
            {
                _EuipLocalizer.Apply(_EquiedID);

            }
            else
            {
                // An unlocked card that is not equipped also calls Ready.Instance.InitPlayer each
                // time this runs.
                _EuipLocalizer.Apply(_EquipID);
                Ready.Instance.InitPlayer();
            }
        }
        else
        {
            _WeaponItemAnim.Play(Def.AnimationName.WEAPON_LOCK);
            _EuipLocalizer.gameObject.SetActive(false);
            _Price.transform.parent.gameObject.SetActive(true);
            _Price.text= _WeaponGroups[_WeaponGroupID].Price.ToString();
        }
    }


    /// <summary>
    /// Plays the timed lock animation for one second, then the unlock animation. The caller must
    /// run this as a coroutine for the wait to take effect.
    /// </summary>
    public IEnumerator PlayAnimOnBuy()
    {
        _WeaponItemAnim.Play(Def.AnimationName.WEAPON_LOCK_TIME);
        yield return new WaitForSeconds(1.0f);
        _WeaponItemAnim.Play(Def.AnimationName.WEAPON_UNLOCK);
    }
}
