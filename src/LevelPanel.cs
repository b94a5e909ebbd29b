/*
 * Builds and drives a paged level-select panel that holds at most two page objects and reuses them
 * for every page. The constructor finds the buttons, creates the pages and wires the Pre, Next and
 * Back clicks. ShowLevelPanel opens on the page that holds the next playable level. A page turn
 * changes SelectPageIndex, slides the current page object out and the other one in, then refills
 * the incoming object's ten LevelItem slots. Clicks are ignored for one second after each turn so
 * the animations can finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.Events;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class LevelPanel
{
    #region 常量
    private const int EACH_PAGE_LEVEL_COUNT = 10;//每页10个关卡
    //初始化创建的页数
    private const int INIT_COUNT = 2;
    /// <summary>
    /// Each page turn multiplies NextAnimDir_ by this, flipping it between -1 and 1; it is also its
    /// start value.
    /// </summary>
    private const int OVER_TURN = -1;
    //动画设计的两处停留的位置
    private const float RIGNT_MID = 0.4f;
    private const float LEFT_MID = 0.3f;

    private const float ALL_ANIM_TIME = 1.0f;
    #endregion

    #region 成员
    public GameObject LevelPanel_; // 关卡面板

    private Button PreBtn_; //上一页关卡按钮
    private Button NextBtn_; //下一页关卡按钮

    private GameObject PagePrefab_; //一页关卡的预制类
    private Transform PagePos_; //关卡页面的位置物体

    private int levelAllCount; //关卡总数

    private int PageCount_; //关卡总页数

    public int SelectPageIndex; //当前所在页面索引


    private int MidIndex_ = 0;//当前留在page上的page索引。
    /// <summary>
    /// One entry per created page object, in the same order as Animators, indexed by MidIndex_.
    /// </summary>
    public List<List<LevelItem>> AllLevels = new List<List<LevelItem>>();
    #endregion
    #region 私有变量
    /// <summary>
    /// Set in the constructor to the highest reached level plus one; ShowLevelPanel uses it to
    /// choose the opening page.
    /// </summary>
    private int PassLevelCount_ = 1;//当前该玩的关卡数
    /// <summary>
    /// At rest this is -1 while object 0 is in the middle and 1 while object 1 is, so after the
    /// toggle PlayPageAnim knows which object leaves.
    /// </summary>
    private int NextAnimDir_ = OVER_TURN;//目前应播放的动画类型

    private bool CanClick_ = true;//左右键能否点击，用于屏蔽动画的情况下玩家连续点击造成的bug，用于动画的时间控制，当动画执行完成的时候才可以点击

    private List<Animator> Animators = new List<Animator>();

    #endregion

    #region 公共方法

    public LevelPanel(Transform levelpanelTrans)
    {
        levelAllCount = GlobalConfig.GetLevelCount();//获取当前关卡的总数目
        PassLevelCount_ = PlayerSys.Instance.GetMaxLevel() + 1;//拥有的关卡数目
        // Rounded up, so a partial last page counts: 25 levels gives 3 pages.
        PageCount_ = (levelAllCount + EACH_PAGE_LEVEL_COUNT - 1)/EACH_PAGE_LEVEL_COUNT;//总页数
        LevelPanel_ = levelpanelTrans.gameObject;
        PreBtn_ = levelpanelTrans.Find("PreBtn").GetComponent<Button>();
        NextBtn_ = levelpanelTrans.Find("NextBtn").GetComponent<Button>();
        LevelPanel_.SetActive(false);
        PagePrefab_ = Resources.Load<GameObject>("Elements/LevelPage");
        PagePos_ = levelpanelTrans.Find("PagePos");

        Utility.AddButtonListener(levelpanelTrans.Find("PreBtn"), OnPreButtonClick);
        Utility.AddButtonListener(levelpanelTrans.Find("NextBtn"), OnNextButtonClick);
        Utility.AddButtonListener(levelpanelTrans.Find("BackBtn"), HideLevelPanel);

        ProducePage();
    }

    //生产页面
    void ProducePage()
    {
        if (PageCount_ < 2) //少于两页隐藏按钮
        {
            PreBtn_.gameObject.SetActive(false);
            NextBtn_.gameObject.SetActive(false);
        }
        // No more than two objects are built, however many pages there are; a single-page panel
        // gets one and never turns, because its buttons are hidden.
        for (int i = 0; i < INIT_COUNT && i < PageCount_; i++)
        {
            InitPage();
        }
    }

    void InitPage()
    {
        GameObject temp = GameObject.Instantiate(PagePrefab_);
        Utility.AddChild(PagePos_.gameObject, temp, false);

        List<LevelItem> newLevelItemList = new List<LevelItem>();
        for (int i = 0; i < EACH_PAGE_LEVEL_COUNT; i++)
        {
            // The slots are the prefab's children named 0 to 9.
            newLevelItemList.Add(new LevelItem(temp.transform.Find(i.ToString())));
        }
        AllLevels.Add(newLevelItemList);

        // This is added right after the level list, so Animators[k] belongs to AllLevels[k].
        Animators.Add(temp.GetComponent<Animator>());
    }

    public void ShowLevelPanel()
    {
        Global.Instance.ShowAllmoney();
        LevelPanel_.SetActive(true);
        Global.Instance.SetEnergyActive(true);
        // Picks the first page whose top level reaches PassLevelCount_. With 23 it checks 10, then
        // 20, then 30, and selects page 2. If no page qualifies, SelectPageIndex keeps its old
        // value.
        for (int i = 0; i < PageCount_; i++)
        {
            if (PassLevelCount_ <= (i + 1) * EACH_PAGE_LEVEL_COUNT)
            {
                SelectPageIndex = i;
                break;
            }
        }
        ShowLevelItemInfo(MidIndex_);
        Animators[MidIndex_].Play(Def.AnimationName.RIGHT_TO_MID);
    }

    private void HideLevelPanel()
    {
        // ShowLevelPanel recomputes this on the next open.
        SelectPageIndex = 0;
        LevelPanel_.SetActive(false);
        Global.Instance.SetEnergyActive(false);
        Global.Instance.HideAllMoney();
    }

    private void PlayPageAnim(bool isToLeft)
    {
        CanClick_ = false;
        StartSceneUI.Instance.StartCoroutine(CanClickPreAndNextBtn());  //一定时间以后才允许玩家点击按钮
        // In case 1, object 0 leaves and object 1 enters; case -1 is the reverse. isToLeft picks
        // the slide direction and the delay, and MidIndex_ then points at the incoming object.
        switch (NextAnimDir_)
        {
            case 1: //下一页
                if (isToLeft)
                {
                    Animators[0].Play(Def.AnimationName.MID_TO_LEFT);
                    StartSceneUI.Instance.StartCoroutine(PlayNextAnim(Animators[1], LEFT_MID, Def.AnimationName.RIGHT_TO_MID));
                }
                else
                {
                    Animators[0].Play(Def.AnimationName.MID_TO_RIGHT);
                    StartSceneUI.Instance.StartCoroutine(PlayNextAnim(Animators[1], RIGNT_MID, Def.AnimationName.LEFT_TO_MID));
                }
                MidIndex_ = 1;
                break;
            case -1: //上一页
                if (isToLeft)
                {
                    Animators[1].Play(Def.AnimationName.MID_TO_LEFT);
                    StartSceneUI.Instance.StartCoroutine(PlayNextAnim(Animators[0], LEFT_MID, Def.AnimationName.RIGHT_TO_MID));
                }
                else
                {
                    Animators[1].Play(Def.AnimationName.MID_TO_RIGHT);
                    StartSceneUI.Instance.StartCoroutine(PlayNextAnim(Animators[0], RIGNT_MID, Def.AnimationName.LEFT_TO_MID));
                }
                MidIndex_ = 0;
                break;
        }
       
    }

    /// <summary>
    /// Starts the incoming page's Animator state after waitTime seconds, so it enters while the
    /// outgoing page is still leaving.
    /// </summary>
    private IEnumerator PlayNextAnim(Animator anim, float waitTime, int animNameID)
    {
        yield return new WaitForSeconds(waitTime);
        anim.Play(animNameID);
    }

    //在动画播完以后才允许玩家点击左右键，否则界面显示会很混乱
    private IEnumerator CanClickPreAndNextBtn()
    {
        yield return new WaitForSeconds(ALL_ANIM_TIME);
        CanClick_ = true;
    }
    #endregion

    #region 按钮回调
    private void OnNextButtonClick()
    {
        if (CanClick_ == false)
        {
            return;
        }
        // On the last page nothing happens: no toggle and no animation.
        if (SelectPageIndex == PageCount_ - 1)
        {
            return;
        }
        SelectPageIndex++; //表示将要播放的page编号
        NextAnimDir_ *= OVER_TURN; //播放下一页动画     
        if (SelectPageIndex > PageCount_ - 1) 
        {
            SelectPageIndex = 0; //如果page页数到最后，就播放第一页
        }
        PlayPageAnim(true);
        // This must run after PlayPageAnim, which has already moved MidIndex_ to the incoming
        // object; the outgoing object keeps its old numbers while it slides away.
        ShowLevelItemInfo(MidIndex_);
    }

    public void OnPreButtonClick()
    {
        if (CanClick_ == false)
        {
            return;
        }
        if (SelectPageIndex == 0)
        {
            return;
        }
        SelectPageIndex--;
        NextAnimDir_ *= OVER_TURN; //播放上一页动画       
      
        if (SelectPageIndex < 0)
        {
            SelectPageIndex = PageCount_ - 1; //如果page页数到第1页，就播放最后一页
        }
        // The outgoing page slides right and the incoming one enters from the left after 0.4
        // seconds.
        PlayPageAnim(false);
        ShowLevelItemInfo(MidIndex_);
    }
    #endregion

    private void ShowLevelItemInfo(int midIndex)
    {
        for (int i = 0; i < EACH_PAGE_LEVEL_COUNT; i++)
        {
            // Level numbers start at 1, so page 2, slot 3 shows level 24.
            AllLevels[midIndex][i].SetInforMation(SelectPageIndex*EACH_PAGE_LEVEL_COUNT+i+1);
        }
    }
}
