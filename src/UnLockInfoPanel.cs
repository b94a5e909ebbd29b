/*
 * Shows an end-of-level popup for a fortification, item or weapon series that unlocks at the level
 * given to the constructor. The constructor caches child objects under fixed paths and loads the
 * config dictionaries from GlobalConfig. ShowUnLockInfoPanel then runs the three unlock checks in
 * order. Each check that matches grants the reward through PlayerSys and stores the matched key in
 * a field, which the display code reads right after. Each matching branch switches the popup to
 * its own section and rewrites the shared name and info localizers, so if several match, the last
 * one stays visible. The close button only hides the root object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameDef;

//解锁炮台，材料，和武器会有弹窗

   public  class UnLockInfoPanel
    {
        private GameObject UnLockInfoPanel_;
        private GameObject Item_;
        private GameObject Fortification_;
        private GameObject CloseBtn;
        private GameObject EffectGo_;

        private Image FortificationBg_;
        private Image FortificationIcon_;
        private Image ItemIcon_;
        Text FortificationCoin_;
        float WaitTimePlayNextAnim_ = 1.0f;//播放下一个武器动画的等待时间
        private int FortificationKey_;//防御塔id
        private int ItemKey_;
        private int WeaponKey_;
        private int Level_;//当前等级
        /// <summary>
        /// Any of the three checks sets this to true when it finds a match. Nothing in this class
        /// sets it back to false, so once anything unlocks it stays true for the life of the
        /// object.
        /// </summary>
        public bool HasLock_;//是否解锁过东西

        private GameObject WeaponGo_;
        private UILocalizer WeaponName_;
        private Image LeftImage_;
        private Image RightImage_;
        private Animator WeaponAnim_;

        public Dictionary<int, ItemDefine> AllItems = new Dictionary<int, ItemDefine>();

        public Dictionary<int, FortificationDefine> FortificationInfo = new Dictionary<int, FortificationDefine>();
        public Dictionary<int, WeaponGroupDefine> WeaponGroups = new Dictionary<int, WeaponGroupDefine>();
        Dictionary<int, WeaponDefine> Weapons = new Dictionary<int, WeaponDefine>();
        Dictionary<int, WeaponSeriesDefine> WeaponSeris = new Dictionary<int, WeaponSeriesDefine>();
        private UILocalizer InfoLocalizer_;
        private UILocalizer NameLocalizer_;

        /// <summary>
        /// All lookups use fixed child paths under trans. If a path is missing, Find returns null
        /// and the following .gameObject or GetComponent call throws. The level is stored only
        /// once, so the panel only ever checks the level it was built for.
        /// </summary>
        public UnLockInfoPanel(Transform trans,int level)
        {
            UnLockInfoPanel_ = trans.gameObject;
            UnLockInfoPanel_.SetActive(false);
            EffectGo_ = trans.Find("Effects").gameObject;
            Level_ = level;

            Fortification_ = trans.Find("Pic/Fortification").gameObject;
            Fortification_.SetActive(false);

            Item_ = trans.Find("Pic/Item").gameObject;
            Item_.SetActive(false);
            CloseBtn = trans.Find("Close").gameObject;

            //关闭按钮
            Utility.AddButtonListener(CloseBtn.transform, CloseUnlockInfoPanel);
            FortificationBg_ = trans.Find("Pic/Fortification/Bg").GetComponent<Image>();
            FortificationIcon_ = trans.Find("Pic/Fortification/Icon").GetComponent<Image>();

            ItemIcon_ = trans.Find("Pic/Item/Icon").GetComponent<Image>();

            FortificationCoin_ = trans.Find("Pic/Fortification/coin").GetComponent<Text>();
            // The coin text's parent is Pic/Fortification, the same object as Fortification_, so
            // this hides that section a second time. ShowUnLockInfoPanel turns it back on when a
            // fortification matches.
            FortificationCoin_.transform.parent.gameObject.SetActive(false);
            AllItems = GlobalConfig.GetProtoItems();
            FortificationInfo = GlobalConfig.GetProtoFortifications();
            WeaponGroups = GlobalConfig.GetProtoWeaponGroupDefine();

            InfoLocalizer_ = trans.Find("Text/FortificationInfo").GetComponent<UILocalizer>();
            NameLocalizer_ = trans.Find("Text/FortificationName").GetComponent<UILocalizer>();

            Weapons = GlobalConfig.GetProtoWeaponDefine();
            WeaponGo_ = trans.Find("Pic/Weapon").gameObject;
            WeaponGo_.SetActive(false);

            WeaponAnim_ = WeaponGo_.transform.Find("WeaponItem").GetComponent<Animator>();
            LeftImage_ = trans.Find("Pic/Weapon/WeaponItem/Left").GetComponent<Image>();
            RightImage_ = trans.Find("Pic/Weapon/WeaponItem/Right").GetComponent<Image>();
            WeaponName_ = trans.Find("Pic/Weapon/WeaponItem/Name").GetComponent<UILocalizer>();
            
            WeaponSeris = GlobalConfig.GetWeaponSeries();
            


        }

        //解锁界面显示
        public void ShowUnLockInfoPanel()
        {
            // The check grants the fortification through PlayerSys before it returns, so calling
            // ShowUnLockInfoPanel again for the same level grants it again.
            if (this.UnlockFortificationAtEnd(Level_))
            {
                // Guard on FortificationKey_, the key the unlock check found; the reward is already
                // granted before this return.
                if (!FortificationInfo.ContainsKey(FortificationKey_))
                {
                    return;
                }
                UnLockInfoPanel_.SetActive(true);
                UnLockInfoPanel_.GetComponent<Animator>().Play(Def.AnimationName.UNLOCK);
                EffectGo_.SetActive(true);
                Fortification_.SetActive(true);
                Item_.SetActive(false);
                WeaponGo_.SetActive(false);
                // The background card is picked by fortification type. A type outside these four
                // cases keeps whatever sprite the Bg image already had.
                switch (FortificationInfo[FortificationKey_].Type)
                {
                    case FortificationType.Building:
                        FortificationBg_.sprite = SpriteManager.Instance.GetSprite("card_green_di");
                        break;
                    case FortificationType.Peg:
                        FortificationBg_.sprite = SpriteManager.Instance.GetSprite("card_read_di");
                        break;
                    case FortificationType.Stone:
                        FortificationBg_.sprite = SpriteManager.Instance.GetSprite("card_yellow_di");

                        break;
                    case FortificationType.Seaweed:
                        FortificationBg_.sprite = SpriteManager.Instance.GetSprite("card_blue_di");

                        break;

                }
                FortificationBg_.SetNativeSize();
                FortificationIcon_.sprite = SpriteManager.Instance.GetSprite(FortificationInfo[FortificationKey_].Icon);
                FortificationIcon_.SetNativeSize();
                FortificationCoin_.text = FortificationInfo[FortificationKey_].SpendResourceNum.ToString();
                InfoLocalizer_.Apply(FortificationInfo[FortificationKey_].Introduce);
                NameLocalizer_.Apply(FortificationInfo[FortificationKey_].NameId);
            }

            // This runs even when the fortification block above matched. If both match, this block
            // hides the fortification section and overwrites the shared name and info text, so
            // only the item is shown although both rewards are granted.
            if (this.UnLockItemAtEnd(Level_))
            {
                UnLockInfoPanel_.SetActive(true);
                UnLockInfoPanel_.GetComponent<Animator>().Play(Def.AnimationName.UNLOCK);
                EffectGo_.SetActive(true);
                Item_.SetActive(true);
                Fortification_.SetActive(false);
                WeaponGo_.SetActive(false);
                ItemIcon_.sprite = SpriteManager.Instance.GetSprite(AllItems[ItemKey_].Icon);
                ItemIcon_.SetNativeSize();
                InfoLocalizer_.Apply(AllItems[ItemKey_].Introduce);
                NameLocalizer_.Apply(AllItems[ItemKey_].NameId);
            }

            if (this.UnLockWeaponAtEnd(Level_))
            {
                Debug.Log("解锁了武器");
                UnLockInfoPanel_.SetActive(true);
                UnLockInfoPanel_.GetComponent<Animator>().Play(Def.AnimationName.UNLOCK);
                // Unlike the other two branches, this one hides the Effects object; the weapon
                // section plays its own lock-then-unlock animation instead.
                EffectGo_.SetActive(false);
                Fortification_.SetActive(false);
                Item_.SetActive(false);
                WeaponGo_.SetActive(true);
                // WeaponKey_ is a series key; the series' Group looks up WeaponGroups for the left
                // and right sprites.
                InfoLocalizer_.Apply(WeaponSeris[WeaponKey_].Introduce);
                NameLocalizer_.Apply(WeaponSeris[WeaponKey_].NameId);
                // Lookup chain: WeaponKey_ picks a series, its Group indexes WeaponGroups, and
                // that group's LeftID and RightID index Weapons for the WeaponResource sprite
                // names. A missing key anywhere along the chain throws KeyNotFoundException.
                LeftImage_.sprite = SpriteManager.Instance.GetSprite(Weapons[WeaponGroups[WeaponSeris[WeaponKey_].Group].LeftID].WeaponResource);
                RightImage_.sprite = SpriteManager.Instance.GetSprite(Weapons[WeaponGroups[WeaponSeris[WeaponKey_].Group].RightID].WeaponResource);
                // Hands the PlayWeaponAnim enumerator to the project's Task type, so the delayed
                // second animation can run after this method returns.
                new Task(PlayWeaponAnim(), Task.Type.Local, true);
            }
        }

        /// <summary>
        /// Plays the locked state, waits WaitTimePlayNextAnim_ seconds (1 by default), then plays
        /// the unlock animation. WaitForSeconds uses scaled time, so a time scale of 0 holds the
        /// locked state.
        /// </summary>
        IEnumerator PlayWeaponAnim()
        {
            WeaponAnim_.Play(Def.AnimationName.WEAPON_LOCK);
            yield return new WaitForSeconds(WaitTimePlayNextAnim_);
            WeaponAnim_.Play(Def.AnimationName.WEAPON_UNLOCK);
        }

        #region 解锁道具
        /// <summary>
        /// 解锁道具
        /// </summary>
        public bool UnLockItemAtEnd(int currentLevel)
        {

            // Returns on the first item whose LockLevel equals currentLevel, in dictionary
            // enumeration order. Other items with the same LockLevel are neither granted nor
            // shown. Each match adds exactly one of that item via ChangeItemNum.
            foreach (var id in AllItems.Keys)
            {
                if (currentLevel == AllItems[id].LockLevel)
                {
                    PlayerSys.Instance.ChangeItemNum(AllItems[id].ID, 1);
                    HasLock_ = true;
                    ItemKey_ = id;
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region 解锁炮台
        /// <summary>
        /// 解锁炮台
        /// </summary>
        private bool UnlockFortificationAtEnd(int currentLevel)
        {

            // Uses the same first-match scan as the item check, but compares against
            // UnlockLevelNum. The unlock is passed to PlayerSys by fortification Type, not by id.
            foreach (var id in FortificationInfo.Keys)
            {
                if (currentLevel == FortificationInfo[id].UnlockLevelNum)
                {
                    FortificationKey_ = id;
                    PlayerSys.Instance.UnlockFortification(FortificationInfo[id].Type);
                    HasLock_ = true;
                    return true;
                }
            }

            return false;
        }



        #endregion

        #region 解锁武器
        /// <summary>
        /// 解锁武器
        /// </summary>
        private bool UnLockWeaponAtEnd(int currentLevel)
        {
            // Matches a series by UnLockLevel and grants its Group through AddWeaponID. WeaponKey_
            // keeps the series key, not the group id, which is why the display code goes through
            // WeaponSeris[WeaponKey_].Group.
            foreach (var key in WeaponSeris.Keys)
            {
                if(currentLevel==WeaponSeris[key].UnLockLevel)
                {
                    WeaponKey_ = key;
                    PlayerSys.Instance.AddWeaponID(WeaponSeris[key].Group);
                    HasLock_ = true;
                    return true;

                }
            }
            return false;
        }



        #endregion
        /// <summary>
        /// Only hides the root object. The section and effects objects keep their state until the
        /// next ShowUnLockInfoPanel sets them again.
        /// </summary>
        private void CloseUnlockInfoPanel()
        {
            UnLockInfoPanel_.SetActive(false);
        }
    }
