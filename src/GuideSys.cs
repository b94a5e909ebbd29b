/*
 * Tracks one active tutorial guide as a type plus an integer step. Other systems compare Step
 * against the matching step enum cast to int, so the order of each enum's members is the step
 * order. BeginGuide skips guides that PlayerSys reports as complete and otherwise starts at step
 * 0. FinishOneStep advances the step, and EndGuide records the guide as complete in PlayerSys and
 * returns to None.
 */
using System;
using UnityEngine;

/// <summary>
/// 流程引导系统
/// </summary>
public class GuideSys
{
    #region Step Enum Define
    /// <summary>
    /// Members are compared by position with Step, so inserting or reordering members changes which
    /// step each check matches.
    /// </summary>
    public enum MoveAndBuild
    {
        SkipPackage,            //跳过对话框
        CameraToLeft,           //让镜头开始向Left移动
        CameraToRight,          //让镜头开始向Right移动
        CameraToMid,            //让镜头开始向Mid移动
        ShowBag,                //点击保卫著点我的包包
        BuildOne,               //放置一个防卫工事 提示: 放置工事后，按下战斗中的按钮，防卫工事就可以消灭下一个区域的怪物
        WaitNoEnemy,            //等待现在这波怪打完
        ShowDialog,             //屏幕提示下一波怪要出现了。尽快放下工事。
        BuildTwo,               //放置第二个工事 提示: 放置工事后，按下战斗中的按钮，防卫工事就可以消灭下一个区域的怪物
        FinishLevel             //完成引导
    }
    public enum Fury
    {
        WaitLeftEnemy,              //等待左路来第一波小怪
        CloseDialog,                //关闭对白框
        WaitEnemyInRightRoleRange,  //等待怪物进入范围攻击
        PointLeft,                  //指着左方怪物
        ShowFury,                   //提示狂怒技能
        WaitForthEnemyWave,         //等待右方大怪
        ClickAnyWhere,              //击点屏幕放下狂怒技能
        FinishLevel
    }
    public enum Stone
    {
        WaitRightEnemy,             //等待右边出现大帽怪
        ClickRightStone,            //点击右边的石头
        WaitLeftEnemy,              //等待左边出现大帽怪
        ClickLeftStone,             //点击左边的石头
        FinishLevel
    }
    public enum Seaweed
    {
        WaitLeftEnemy,          //等待左边出现大轮怪
        ShowDialog,             //提示使用防御工事
        ClickSeaweed,           //点击海藻
        FinishLevel
    }
    public enum Poison
    {
        WaitRightEnemy,         //等待右方出现小飞怪
        ClickSeaweed,           //提示使用海藻
        FinishLevel
    }
    public enum BuyItem
    {
        ClickBomb,      //点击购买道具按钮
        Click,          //下一步 点击
        ShowClickBuy,   //显示点击购买按钮
        ClickBuy        //点击购买按钮 完成引导
    }
    public enum UseItem
    {
        ShowHandOnBomb, //展示手指点击bomb
        ClickBomb       //点击bomb 完成引导
    }
    public enum PriorityAttack
    {
        ChangeRoleToward,           //点击改变人物朝向
        PointEnemy                  //指着抢先攻击的敌人
    }
    public enum ChangeWeapon
    {
        PointWeapon,      //指着购买武器按钮
        ClickWeapon,      //点击武器按钮进入武器商店
        PointRightWeapon, //指着右方的武器
        CloseWeapon,      //关闭商店界面 界面关闭后 换武器引导完毕
    };
    public enum FortificationDetails
    {
        ClickSeaweed,       //点击海藻工事
        Click,              //点击空白处
        ShowText,           //展示该工事介绍
        ClickOk,            //点击OK按钮
    };
    #endregion 

    /// <summary>
    /// None means no guide is running; Win and RemoveEnemy check this together with Step.
    /// </summary>
    public enum GuideType
    {
        None,               //没有进入引导
        MoveAndBuild,       //移动镜头和建造
        Fury,               //狂怒技能
        Stone,              //大帽怪
        Seaweed,            //大轮怪和炸弹怪
        Poison,             //毒鱼缸使用和小飞怪
        BuyItem,            //购买道具界面
        UseItem,            //使用道具
        PriorityAttack,     //抢先攻击
        ChangeWeapon,       //换武器界面
        FortificationDetails, //工事详细界面
        BuyFortification    //购买工事
    }

    private static GuideSys Instance_;

    public GuideType GuideTypeInst;
    /// <summary>
    /// Zero-based and not bounded by the guide's enum; FinishOneStep keeps incrementing it past the
    /// last member.
    /// </summary>
    public int       Step;

    public static GuideSys Instance
    {
        get
        {
            if (Instance_ == null)
            {
                Instance_ = new GuideSys();
                return Instance_;
            }
            return Instance_;
        }
    }

    //开始引导
    public void BeginGuide(GuideType type)
    {
        // Guides already completed are not restarted, and any guide already running is left as it
        // is.
        if (PlayerSys.Instance.IscompleteGuide(type))
            return;
        
        GuideTypeInst = type;
        Instance.Step = 0;
    }

    //完成引导中的一个步骤
    public void FinishOneStep()
    {
        // The step still advances when no guide is running; the call is only logged.
        if (GuideTypeInst == GuideType.None)
            Debugger.Log("当前不在引导中却增加了步数");
        Step++;
    }

    //结束引导
    public void EndGuide()
    {
        // Completion is saved before the type is cleared, because CompleteGuide reads
        // GuideTypeInst.
        PlayerSys.Instance.CompleteGuide(GuideTypeInst);
        GuideTypeInst = GuideType.None;
        Step = 0;
    }
}
