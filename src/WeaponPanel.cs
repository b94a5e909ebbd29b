/*
 * Builds and runs a paged weapon-selection panel. The constructor caches the panel, loads page and
 * item prefabs and wires the Next, Previous and Back buttons. InitWeaponPanel shows the panel,
 * gathers the player's weapon series, spawns one page per series with one item per weapon group,
 * and slides in the page holding the equipped group. Paging wraps at both ends, and tutorial steps
 * for changing weapons hook into the button handlers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeaponPanel
{
    private GameObject _WeaponPanel;
    private GameObject _WeaponPage;
    private GameObject _WeaponItem;

    private GameObject _NextBtn;
    private GameObject _PreBtn;
    private GameObject _BackBtn;

    private Transform _WeaponPageParent;

    /// <summary>
    /// Series definitions keyed by series id, filled by InitWeaponSeriesInfo and read by InitPage;
    /// a duplicate id in the player's list makes Add throw.
    /// </summary>
    private Dictionary<int, GameDef.WeaponSeriesDefine> _WeaponSeries = new Dictionary<int, GameDef.WeaponSeriesDefine>();
    private List<Animator> _AllPages = new List<Animator>();

    /// <summary>
    /// Index into _AllPages of the page currently in the middle of the panel.
    /// </summary>
    public int _SelectPageIndex;

    public int _NowID;

    /// <summary>
    /// Items keyed by weapon group id so equip refreshes and buy animations can reach them; a group
    /// id shared by two series makes Add throw.
    /// </summary>
    private Dictionary<int, WeaponItem> WeaponItemsDict = new Dictionary<int, WeaponItem>();

    public WeaponPanel(Transform trans)
    {
        _WeaponPanel = trans.gameObject;
        // Starts hidden; InitWeaponPanel shows it and the Back button hides it again.
        _WeaponPanel.SetActive(false);

        _WeaponPage = Resources.Load<GameObject>("Elements/WeaponPage");
        _WeaponItem = Resources.Load<GameObject>("Elements/WeaponItem");

        _WeaponPageParent = trans.Find("PageParent");

        _NextBtn = trans.Find("Parent/NextBtn").gameObject;
        Utility.AddButtonListener(_NextBtn.transform, OnNextButtonClick);
        _PreBtn = trans.Find("Parent/PreBtn").gameObject;
        Utility.AddButtonListener(_PreBtn.transform, OnPreButtonClick);
        _BackBtn = trans.Find("Parent/BackBtn").gameObject;
        Utility.AddButtonListener(_BackBtn.transform, OnBackBtnClick);

    }

    public void InitWeaponPanel()
    {
        _WeaponPanel.SetActive(true);
        InitWeaponSeriesInfo();
        InitPage();
        // _SelectPageIndex was set by InitWeaponSeriesInfo, so the page holding the equipped
        // group slides in first.
        _AllPages[_SelectPageIndex].Play(Def.AnimationName.WEAPON_RIGHT_MID);

        // During the change-weapon tutorial, the pointing step puts the guide hand on Next and
        // advances to the closing step, which the paging handlers end.
        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.ChangeWeapon)
        {
            if (GuideSys.Instance.Step == (int)GuideSys.ChangeWeapon.PointRightWeapon)
            {
                Global.Instance.ShowGuideHand(_NextBtn.transform.position, false, false);
                GuideSys.Instance.FinishOneStep();
            }
        }
    }
    private void InitWeaponSeriesInfo()
    {
        _WeaponSeries.Clear();
        var wss = PlayerSys.Instance.GetWeaponSeriesList();
        for (int i = 0; i < wss.Count; i++)
        {
            var ws = GlobalConfig.GetProtoWeaponSeriesDefineById(wss[i]);
            for (int j = 0; j < ws.WeaponGroupID.Count; j++)
            {
                if (ws.WeaponGroupID[j] == PlayerSys.Instance.GetNowWeaponGroupId())
                {
                    // Page index comes from the one-based Group number, so Group 2 selects page 1;
                    // if no series holds the equipped group, the index keeps its previous value, 0
                    // on first use.
                    _SelectPageIndex = ws.Group - 1;
                }
            }
            _WeaponSeries.Add(wss[i], ws);
        }
    }
    private void InitPage()
    {
        _AllPages.Clear();
        WeaponItemsDict.Clear();
        // Clearing old pages and items first lets a repeated InitWeaponPanel rebuild them instead
        // of duplicating them.
        Utility.ClearChild(_WeaponPageParent.gameObject);

        foreach (var id in _WeaponSeries.Keys)
        {
            var page = GameObject.Instantiate(_WeaponPage);
            _AllPages.Add(page.GetComponent<Animator>());
            Utility.AddChild(_WeaponPageParent.gameObject, page, false);
            for (int i = 0; i < _WeaponSeries[id].WeaponGroupID.Count; i++)
            {
                var item = GameObject.Instantiate(_WeaponItem);
                Utility.AddChild(page, item, false);
                var wi = new WeaponItem(item, item.transform, _WeaponSeries[id].WeaponGroupID[i]);
                WeaponItemsDict.Add(_WeaponSeries[id].WeaponGroupID[i], wi);
                wi.Init();
            }
        }
    }
    private void OnNextButtonClick()
    {
        // With 3 pages at index 2, Next makes it 3, which wraps: page 2 slides out left, page 0
        // slides in from the right and the index returns to 0.
        _SelectPageIndex++;
        if (_SelectPageIndex >= _AllPages.Count)
        {
            _AllPages[_AllPages.Count - 1].Play(Def.AnimationName.WEAPON_MID_LEFT);
            _AllPages[0].Play(Def.AnimationName.WEAPON_RIGHT_MID);
            _SelectPageIndex = 0;
        }
        else
        {
            _AllPages[_SelectPageIndex].Play(Def.AnimationName.WEAPON_RIGHT_MID);
            _AllPages[_SelectPageIndex - 1].Play(Def.AnimationName.WEAPON_MID_LEFT);
        }

        // Paging during the closing tutorial step hides the guide hand and ends the guide.
        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.ChangeWeapon)
        {
            if (GuideSys.Instance.Step == (int)GuideSys.ChangeWeapon.CloseWeapon)
            {
                Global.Instance.HintGuideHand();
                GuideSys.Instance.EndGuide();
            }
        }
    }
    private void OnPreButtonClick()
    {
        // Mirror of Next: from index 0 the index drops to -1 and wraps to the last page, which
        // slides in from the left while page 0 slides out right.
        _SelectPageIndex--;
        if (_SelectPageIndex < 0)
        {
            _AllPages[_AllPages.Count - 1].Play(Def.AnimationName.WEAPON_LEFT_MID);
            _AllPages[0].Play(Def.AnimationName.WEAPON_MID_RIGHT);
            _SelectPageIndex = _AllPages.Count - 1;
        }
        else
        {
            _AllPages[_SelectPageIndex].Play(Def.AnimationName.WEAPON_LEFT_MID);
            _AllPages[_SelectPageIndex + 1].Play(Def.AnimationName.WEAPON_MID_RIGHT);
        }

        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.ChangeWeapon)
        {
            if (GuideSys.Instance.Step == (int)GuideSys.ChangeWeapon.CloseWeapon)
            {
                Global.Instance.HintGuideHand();
                GuideSys.Instance.EndGuide();
            }
        }
    }

    private void OnBackBtnClick()
    {
        // Back is ignored during the closing tutorial step, so the player must page to finish the
        // guide.
        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.ChangeWeapon)
        {
            if (GuideSys.Instance.Step == (int)GuideSys.ChangeWeapon.CloseWeapon)
                return;
        }
        _WeaponPanel.SetActive(false);
    }

    public void UpdateEuipInfo()
    {
        // Asks every built item to refresh its equip display.
        foreach (var wi in WeaponItemsDict.Keys)
        {
            WeaponItemsDict[wi].UpdateEquipInfo();
        }
    }
    public void PlayAnimOnBuy(int id)
    {
        // WeaponPanel is not a MonoBehaviour and cannot start coroutines itself, so the item's
        // animation runs on Ready.Instance; an id with no item throws.
        Ready.Instance.StartCoroutine(WeaponItemsDict[id].PlayAnimOnBuy());
    }

}
