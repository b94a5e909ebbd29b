/*
 * Keeps the player's gold, energy, items, unlocks and settings in one ArchiveData record obtained
 * from ArchiveManager, and writes changes back through ArchiveManager.SaveArchive. The Instance
 * getter creates the object and initialises the archive system; LoadArchieve must then run once to
 * fetch the first record or to build and add a default one, since every other member reads the
 * Archive field and throws while it is still null. Because Archive is the very object inside the
 * manager's archive, mutating it and calling SaveArchive persists the change. Most setters save at
 * once, while GetRecoverEnergy and the CurLanguage setter change fields without saving.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using GameDef;
using static GuideSys;
using ArchiveDef;

/// <summary>
/// 玩家系统
/// 所有关于玩家的经济,道具.玩家档案都有这里负责
/// </summary>
public class PlayerSys
{
	//单例玩家系统实例变量
    private static PlayerSys Instance_ = null;
    /// <summary>
    /// Null until LoadArchieve runs; after ArchiveManager reloads or clears its data, this still
    /// points at the old record until LoadArchieve is called again.
    /// </summary>
    private ArchiveData Archive = null;

	//刷新金币的事件
    public Action RefreshCoinEvent = null;

    public static PlayerSys Instance
    {
        get
        {
            if (PlayerSys.Instance_ != null)
                return PlayerSys.Instance_;
            else
            {
                // First access creates the instance and loads or creates the save file, but does
                // not call LoadArchieve.
                PlayerSys.Instance_ = new PlayerSys();
                ArchiveManager.Instance.InitArchiveSystem();
                return PlayerSys.Instance_;
            }
        }
    }

    public PlayerSys()
    {
    }

	//读取存档系统
    public void LoadArchieve()
    {
        // Index 0 is the player's record; null means the archive holds no records yet, as on a
        // first start or after the records were dropped for another device's key.
        Archive = ArchiveManager.Instance.GetArchiveData();
        if (Archive == null)
        {
			//如果还没有档案则生成一个新档案
            Archive = new ArchiveData();

            // A new player starts with the same amount of energy AddEnery grants, group 1 for role
            // and weapon, weapon series 1 unlocked and fortification id 1 in the package.
            Archive.NowPhysical = Def.Player.DefaultAndEachBuyEnergyNum;

            Archive.NowRoleGroupId = 1;
            Archive.NowWeaponGroupId = 1;

			//默认武器,默认角色,皇冠之力
            Archive.UnLockWeaponSeriesList.Add(1);
            Archive.WeaponLockStatus = 1;
            Archive.Pakage.Add(1);

            Archive.IsPlayMusic = true;
            Archive.CurLanguage = (int)SystemLanguage.Unknown;


            // AddArchiveData appends and saves, so this default record is on disk before any later
            // change.
            ArchiveManager.Instance.AddArchiveData(Archive);
        }

        Debugger.Log("MaxLevel:" + Archive.MaxLevel);
        Debugger.Log("Gold:" + Archive.Gold);
        Debugger.Log("NowPhysical:" + Archive.NowPhysical);
        Debugger.Log("PlayerLockStatus:" + Archive.RoleLockStatus);
        Debugger.Log("NowRoleGroupId:" + Archive.NowRoleGroupId);
        Debugger.Log("NowWeaponGroupId:" + Archive.NowWeaponGroupId);
    }

	//当前语言,在游戏中改变,在社区中改变,都会发生变化
    public SystemLanguage CurLanguage
    {
        get
        {
            return (SystemLanguage)Archive.CurLanguage;
        }

        set
        {
            // Setting the language does not save; the value reaches the file with the next
            // SaveArchive call.
            Archive.CurLanguage = (int)value;
        }
    }

	//获取现在装备的武器队列,不同武器系列组成不同的队列
    public int GetNowWeaponGroupId()
    {
        return Archive.NowWeaponGroupId;
    }

    public void SetNowWeaponGroupId(int id)
    {
        Archive.NowWeaponGroupId = id;

        ArchiveManager.Instance.SaveArchive();
    }

	//获取现在使用的角色组的id,不同的角色组合类型在这里设置
    public int GetNowRoleGroupId()
    {
        return Archive.NowRoleGroupId;
    }

    public void SetNowRoleGroupId(int id)
    {
        Archive.NowRoleGroupId = id;

        ArchiveManager.Instance.SaveArchive();
    }

    /// <summary>
    /// 获取回复自己需要的时间
    /// </summary>
    /// <returns></returns>
    public TimeSpan GetRecoverEnergy()
    {
        // 5 is the cap for natural recovery: at or above it no timer runs and TimeSpan.MaxValue
        // says so, even when AddEnery or GiveBackEnergy pushed the value past 5.
        if (Archive.NowPhysical >= 5)
        {
            return TimeSpan.MaxValue;
        }
        else
        {
            // Example with a 10-minute interval, 2 energy and 25.4 minutes since TimeTick: the
            // cast truncates to 25 before the integer division, so times is 2, energy becomes 4,
            // TimeTick moves to now minus 5 minutes (-25.4 % 10 is -5.4), and about 4.6 minutes
            // are returned.
            TimeSpan timesub = new TimeSpan(System.DateTime.Now.Ticks - Archive.TimeTick);
            int times = (int)timesub.TotalMinutes / Def.Player.EnergyRecover;
            if (times >= 1)
            {
                if (Archive.NowPhysical + times >= 5)
                {
                    Archive.NowPhysical = 5;
                    return TimeSpan.MaxValue;
                }
                else
                {
                    Archive.NowPhysical = Archive.NowPhysical + times;
                    // Carrying the leftover minutes back keeps partial progress toward the next
                    // point instead of restarting the interval from now.
                    Archive.TimeTick = System.DateTime.Now.AddMinutes((-timesub.TotalMinutes) % Def.Player.EnergyRecover).Ticks;
                }
            }
            // Also reached when times is 0, where TimeTick is unchanged and the result counts down
            // from the last stamp.
            DateTime timeOld = new DateTime(Archive.TimeTick);
            return timeOld.AddMinutes(Def.Player.EnergyRecover) - System.DateTime.Now;
        }
    }

    public int GetEnergy()
    {
        return Archive.NowPhysical;
    }

    public bool ReduceEnergy()
    {
        // Zero energy refuses the spend and leaves the archive untouched.
        if (Archive.NowPhysical <= 0)
        {
            return false;
        }
        Archive.NowPhysical -= 1;
        // Each spend restarts the recovery clock from now, discarding any partial progress.
        Archive.TimeTick = System.DateTime.Now.Ticks;

        ArchiveManager.Instance.SaveArchive();

        return true;
    }

    public void AddEnery()
    {
        // No cap applies here, so the total may exceed the 5 that GetRecoverEnergy recovers to.
        Archive.NowPhysical+=Def.Player.DefaultAndEachBuyEnergyNum ;

        ArchiveManager.Instance.SaveArchive();
    }


    /// <summary>
    /// 挑战失败返还体力
    /// </summary>
    public void GiveBackEnergy()
    {
        Archive.NowPhysical += 1;

        ArchiveManager.Instance.SaveArchive();
    }


    /// <summary>
    /// 武器的锁状态
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool GetWeaponLockStatus(int id)
    {
        return Utility.CompareBinary(Archive.WeaponLockStatus, id);
    }

    public void UnLockWeapon(int weaponGroupId)
    {
        // Saves only when the status changes, so unlocking an already unlocked id writes nothing.
        if (!Utility.CompareBinary(Archive.WeaponLockStatus, weaponGroupId))
        {
            Archive.WeaponLockStatus = Utility.AddBinary(Archive.WeaponLockStatus, weaponGroupId);

            ArchiveManager.Instance.SaveArchive();
        }
    }

/// <summary>
/// 角色的锁状态
/// </summary>
/// <param name="id"></param>
/// <returns></returns>
    public bool GetRoleLockStatus(int id)
    {
        return Utility.CompareBinary(Archive.RoleLockStatus, id);
    }

    public void UnLockRole(int roleId)
    {
        if (!Utility.CompareBinary(Archive.RoleLockStatus, roleId))
        {
            Archive.RoleLockStatus = Utility.AddBinary(Archive.RoleLockStatus, roleId);

            ArchiveManager.Instance.SaveArchive();
        }
    }

    public bool ChangeGold(int num)
    {
        // Example: 30 gold with num -50 gives -20, so the call returns false and nothing changes.
        if (Archive.Gold + num >= 0)
        {
            Archive.Gold += num;

            Debugger.Log("金币增加:" + num);

            ArchiveManager.Instance.SaveArchive();
			
			// Listeners are notified only after the new total has been saved.
			if(RefreshCoinEvent != null)
	        	RefreshCoinEvent();

            return true;
        }
        return false;
    }

    public int GetGoldNum()
    {
        return Archive.Gold;
    }

    /// <summary>
    /// 玩家达到的最大关数
    /// </summary>
    /// <returns></returns>
    public int GetMaxLevel()
    {
        return Archive.MaxLevel;
    }

    public void SetMaxLevel(int num)
    {
        // Stores num as given, even when it is lower than the current value, and reports it to the
        // SDK account before saving.
        Archive.MaxLevel = num;

		SDKControl.Instance.Account.SetLevel(num);		


        ArchiveManager.Instance.SaveArchive();
    }

    /// <summary>
    /// 其他道具的数量
    /// </summary>
    /// <param name="itemId"></param>
    /// <returns></returns>
    public int GetItemNum(int itemId)
    {
        // Returns the count of the first entry with this id, or 0 when there is none.
        for (int i = 0; i < Archive.Items.Count; i++)
        {
            if (Archive.Items[i].ItemId == itemId)
            {
                return Archive.Items[i].ItemNum;
            }
        }
        return 0;
    }

    public void ChangeItemNum(int itemId, int num)
    {
        bool isAdd = false;
        for (int i = 0; i < Archive.Items.Count; i++)
        {
            if (Archive.Items[i].ItemId == itemId)
            {
                Archive.Items[i].ItemNum += num;

                isAdd = true;
                break;
            }
        }

        // With no match, a new entry holding num is appended; neither branch checks for a negative
        // result, and entries whose count reaches 0 stay in the list.
        if (!isAdd)
        {
            ItemData data = new ItemData();
            data.ItemId = itemId;
            data.ItemNum = num;
            Archive.Items.Add(data);
        }
        ArchiveManager.Instance.SaveArchive();
    }

    /// <summary>
    /// 屯兵囤粮财宝药剂宝箱的类型.
    /// 这里面保存着,玩家需要物品的id
    /// </summary>
    /// <returns></returns>
    public List<int> GetPackage()
    {
        return Archive.Pakage;
    }

    public bool UnlockFortification(FortificationType type)
    {
        bool isExist = false;
        List<int> pk = GetPackage();
        // Scans the whole package for any id whose definition has this type; a match means the
        // type is already unlocked.
        for (int i = 0; i < pk.Count; i++)
        {
            FortificationDefine fd = GlobalConfig.GetProtoFortificationById(pk[i]);

            if (type == fd.Type)
            {
                isExist = true;
            }
        }

        if (!isExist)
        {
            // A newly unlocked type starts at level 1, and the sort keeps the package ordered by
            // fortification type.
            FortificationDefine f = GlobalConfig.GetProtoFortificationByTypeAndLevel(type, 1);

            Archive.Pakage.Add(f.ID);

			Archive.Pakage.Sort(new FortificationSort());
			
            ArchiveManager.Instance.SaveArchive();

            return true;
        }
        Debugger.Log("早已经解锁了");
        return false;
    }

    public bool UpGradeFortification(FortificationType type)
    {
        List<int> pk = GetPackage();
        for (int i = 0; i < pk.Count; i++)
        {
            FortificationDefine fd = GlobalConfig.GetProtoFortificationById(pk[i]);

            if (type == fd.Type)
            {
                // Looks up the next level of the owned fortification of this type; null means the
                // current level is the highest defined.
                FortificationDefine f = GlobalConfig.GetProtoFortificationByTypeAndLevel(type, fd.Level + 1);

                if (f != null)
                {
                    // ChangeGold deducts the cost and saves on its own; on failure the shop opens,
                    // the loop goes on, and false is returned at the end.
                    if (ChangeGold(-f.UpgradeNeedCoin))
                    {
                        // The list is changed only right before returning, so the loop never
                        // continues over the altered list.
                        Archive.Pakage.Remove(fd.ID);
                        Archive.Pakage.Add(f.ID);

						Archive.Pakage.Sort(new FortificationSort());
						
                        ArchiveManager.Instance.SaveArchive();

                        return true;
                    }
                    else
                    {
                        Global.Instance.GoToShop();
                        Debugger.Log("金币不够,进入商城系统");
                    }
                }
                else
                {
                    Debugger.Log("已经升到了最高等级");
                }
            }
        }
        return false;
    }
	
    private class FortificationSort : IComparer<int>
    {
        public FortificationSort(){}

        /// <summary>
        /// Orders ids only by the Type of their definitions, so two ids of the same type compare
        /// equal; every id in the list must resolve to a definition.
        /// </summary>
        public int Compare(int x, int y)
        {
            FortificationDefine fdx = GlobalConfig.GetProtoFortificationById(x);
            FortificationDefine fdy = GlobalConfig.GetProtoFortificationById(y);

            if (fdx.Type > fdy.Type)
            {
                return 1;
            }
            else if (fdx.Type < fdy.Type)
            {
                return -1;
            }
            else
                return 0;
        }
    }

    /// <summary>
    /// 是否播音乐
    /// </summary>
    /// <returns></returns>
    public bool IsPlayMusic()
    {
        return Archive.IsPlayMusic;
    }

    public void SetMusicStatus(bool isPlay)
    {
        Archive.IsPlayMusic = isPlay;

        ArchiveManager.Instance.SaveArchive();
    }


    /// <summary>
    /// 在社区中充值
    /// </summary>
    /// <param name="num"></param>
    public void AddChargeCoinNum(int num)
    {
        Archive.AllRechargeCoin += num;
        // The VIP level rises to the highest tier whose target, the tiers' AllRechargeCoinNum
        // summed up to it, the total reaches.
        Dictionary<int, VIPDefine> vips = GlobalConfig.GetVipInfos();
        foreach (VIPDefine vip in vips.Values)
        {
            // Example with tiers where level 1 needs 10 and level 2 needs 20: level 2's target is
            // 30, so a total of 35 gives VIP 2 and a total of 25 gives VIP 1.
            int target = 0;
            foreach (VIPDefine tier in vips.Values)
            {
                if (tier.Level <= vip.Level)
                {
                    target += tier.AllRechargeCoinNum;
                }
            }
            // The level only rises, and since each tier is tested on its own, the dictionary's
            // order does not change the result.
            if (Archive.AllRechargeCoin >= target && vip.Level > Archive.VIPLevel)
            {
                Archive.VIPLevel = vip.Level;
            }
        }

        Global.Instance.UnlimitedEnergy();

        ArchiveManager.Instance.SaveArchive();
    }

    /// <summary>
    /// 玩家累积充值的金额
    /// </summary>
    /// <returns></returns>
    public int GetAllChargeCoinNum()
    {
        return Archive.AllRechargeCoin;
    }

    /// <summary>
    /// 玩家vip的等级数
    /// </summary>
    /// <returns></returns>
    public int GetVipLevel()
    {
        return Archive.VIPLevel;
    }

    /// <summary>
    /// 是否完成某个引导
    /// </summary>
    /// <returns></returns>
    public bool IscompleteGuide(GuideSys.GuideType guideId)
    {
        return Utility.CompareBinary(Archive.GuideStatus, (int)guideId);
    }

    /// <summary>
    /// 完成某个指导
    /// </summary>
    /// <param name="guideId"></param>
    public void CompleteGuide(GuideType guideId)
    {
        // Runs without first checking the guide, so the file is saved even when the guide was
        // already complete.
        Archive.GuideStatus = Utility.AddBinary(Archive.GuideStatus, (int)guideId);

        ArchiveManager.Instance.SaveArchive();
    }

    /// <summary>
    /// 获得武器系列列表
    /// </summary>
    /// <returns></returns>
    public List<int> GetWeaponSeriesList()
    {
        return Archive.UnLockWeaponSeriesList;
    }

    public void AddWeaponID(int id)
    {
        // Keeps the list free of duplicates; the archive is saved whether or not an id was added.
        if (!Archive.UnLockWeaponSeriesList.Contains(id))
        {
            Archive.UnLockWeaponSeriesList.Add(id);
        }

        ArchiveManager.Instance.SaveArchive();
    }
}
