/*
 * Runs the battle screen. Awake caches scene and UI objects by hierarchy path and subscribes to
 * enemy, fortification and resource events from FightService, BuildService and PlayerSys.
 * BeginFight then starts the fight, lays out the HUD and fortification packages, and spawns the
 * two player roles. Each frame while the fight status is Fight, Update advances scripted tutorial
 * steps or eases the camera toward the side the role group faces, reads taps to turn the group,
 * and watches the rage timer. Event handlers spawn pooled enemies and place built fortifications,
 * and OnDestroy removes the same four handlers Awake added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class Fight : MonoBehaviour {

    #region Field
    //Resources

    public const float PLAYERX = 0.75f; // 玩家占14.2608f/19.2首先 （19.2/2*0.75 = 7.2)
    private const float ENEMY_CREATE_OFFSET = 3f;//敌人的生成偏移量
    public const float FORTIFICATIONY = -1.21f; //防御工事的Y值
    public const float FORTIFICATIONX= 0.6f;//第一个防御工事的X值
    public const float FORTIFICATIONY_INCR = 0.72f;//防御工事的Y增量，1.959661-1.239661=0.72
    /// <summary>
    /// Seaweed, LurKer and Stone are distances from the centre on x. Left-side traps go at minus
    /// the value and right-side traps at plus, both at FORTIFICATIONY.
    /// </summary>
    public const float Seaweed = 4.6f; //海藻距离
    /// <summary>
    /// LurKer is the distance PegShow uses for Peg fortifications.
    /// </summary>
    public const float LurKer = 4.6f;
    public const float Stone = 2f;
    /// <summary>
    /// CameraControl zooms to OrthographicSize * BesideCameraSize / Def.Screen.Size when the camera
    /// faces one side.
    /// </summary>
    private const float BesideCameraSize = 3.2f;//视野扩大一倍所设置视野的大小
    /// <summary>
    /// Both factors are applied once per frame without Time.deltaTime. Each frame closes 20% of the
    /// zoom gap and 7% of the position gap, so easing speed follows frame rate.
    /// </summary>
    private const float CameraScaleCoefficient = 0.2f;//视角缩放系数
    private const float CameraMoveCoefficient = 0.07f;//视角移动系数

    /// <summary>
    /// The stopwatch appears once the rage timer has this many seconds or fewer left. RageCountDown
    /// maps this span to one full needle turn.
    /// </summary>
    private const float AllFuryCountDownTime_ = 3f; //以秒为单位
    /// <summary>
    /// PlayStopWatch waits this long in scaled time after rage ends before hiding the stopwatch.
    /// </summary>
    private const float StopWatchAnimTime = 2f; //停止动画的时间

    /// <summary>
    /// These are camera targets per facing, all at z = -10 in front of the 2D scene. The side
    /// targets sit 1.5 units off centre, and Update checks arrival within 0.05 units of them.
    /// </summary>
    private readonly Vector3 LeftCamera;
    private readonly Vector3 MidCamera;
    private readonly Vector3 RightCamera;


    /// <summary>
    /// Set in Awake, so the Fight that awoke last is the one other code reaches through Instance.
    /// </summary>
    public static Fight Instance;

    /// <summary>
    /// These parents are found in Awake by path. Spawned roles, enemies, HP bars, fortifications,
    /// effects and bullets are attached under them.
    /// </summary>
    GameObject LeftRoleParentGameobject_;
    GameObject RightRoleParentGameobject_;
    GameObject HPParent;
    GameObject LeftFortificationParent;
    GameObject RightFortificationParent;
    GameObject LeftArmyEnemyParent;
    GameObject RightArmyEnemyParent;
    GameObject LeftAirForceEnemyParent;
    GameObject RightAirForceEnemyParent;
    GameObject EffectParent;
    GameObject BulletParent_;

    public Text Gold_;
    Animator GoldTextAnimator_;
    public Image Icon_;
    public Text Wave_;
    public GameObject LeftEnemyComming_;
    public GameObject RightEnemyComming_;

    Animator GetGoldAnimator_;

    GameObject Fury_;
    Text FuryText_;
    Animator FuryAnimator_;

    /// <summary>
    /// Holds the left and right fortification packages. InitFight and the MoveAndBuild tutorial
    /// decide when each side is shown.
    /// </summary>
    GameObject Package_;
    GameObject LeftPackage_;
    GameObject RightPackage_;

    GameObject ItemParent_;

    PlayerGroup Playergroup_;
    /// <summary>
    /// Holds one element per item prototype, filled by InitItem. CreateEnemysEvent scans it to
    /// decide whether to start the UseItem guide.
    /// </summary>
    List<ItemElement> ItemElements = new List<ItemElement>();

    /// <summary>
    /// Package entries are keyed by fortification type and rebuilt by InitPackage. Mask refreshes
    /// and tutorial hands look entries up here, so a type can appear once per side.
    /// </summary>
    public Dictionary<GameDef.FortificationType, FortificationElement> LeftPackages = new Dictionary<GameDef.FortificationType, FortificationElement>();
    public Dictionary<GameDef.FortificationType, FortificationElement> RightPackages = new Dictionary<GameDef.FortificationType, FortificationElement>();

    /// <summary>
    /// The rage stopwatch: RageCountDown uses CoutDown_ as the fill image and rotates Needle_ as
    /// the hand.
    /// </summary>
    GameObject FuryStopWatch_;
    Image CoutDown_;
    GameObject Needle_;

    GameObject PauseButton_;
    public GameObject PausePanel_;
    GameObject BackBtn_;
    GameObject TryAgainBtn_;
    GameObject ContinueBtn_;

    public CanvasGroup DeadMask;

    #region Scene
    /// <summary>
    /// NormalScene_ and RageScene_ hold prefabs, not instances. Each scene swap instantiates a
    /// fresh copy under SceneParent_.
    /// </summary>
    GameObject SceneParent_;
    GameObject NormalScene_;
    GameObject RageScene_;
    #endregion

    /// <summary>
    /// Set once in Start. CameraControl eases back to it for the Both facing and scales it for the
    /// side facings.
    /// </summary>
    float OrthographicSize; //摄像机初始大小
    /// <summary>
    /// This is the gold value currently displayed. It can trail BuildService.Instance.Resource
    /// while RollingResource counts up.
    /// </summary>
    int NowShowResourceNum;
    #endregion

    /// <summary>
    /// Fills the readonly camera targets and sets no Unity state.
    /// </summary>
    public Fight()
    {
        LeftCamera = new Vector3(-1.5f, 0, -10);
        MidCamera = new Vector3(0, 0, -10);
        RightCamera = new Vector3(1.5f, 0, -10);
    }

    /// <summary>
    /// Every child is found by a fixed hierarchy path, so moving or renaming one makes Find return
    /// null and the chained call throw. Most panels start hidden until InitFight. The level scene
    /// is instantiated from the prefab named by the current level, so
    /// FightService.Instance.NowLevel must already be set when this object awakes.
    /// </summary>
    private void Awake()
    {
        Instance = this;

        Fury_ = transform.Find("Canvas/Fury").gameObject;
        FuryAnimator_ = Fury_.GetComponent<Animator>();
        FuryText_ = Fury_.transform.Find("FuryText").GetComponent<Text>();
        Fury_.SetActive(false);
        Utility.AddButtonListener(Fury_.transform, OnFuryButtomClick);

        LeftRoleParentGameobject_ = transform.Find("2D/Roles/LeftRole").gameObject;
        RightRoleParentGameobject_ = transform.Find("2D/Roles/RightRole").gameObject;
        HPParent = transform.Find("CanvasHUD/HP").gameObject;

        LeftFortificationParent = transform.Find("2D/Fortification/Left").gameObject;
        RightFortificationParent = transform.Find("2D/Fortification/Right").gameObject;
        LeftArmyEnemyParent = transform.Find("2D/Enemy/Army/Left").gameObject;
        RightArmyEnemyParent = transform.Find("2D/Enemy/Army/Right").gameObject;
        LeftAirForceEnemyParent = transform.Find("2D/Enemy/AirForce/Left").gameObject;
        RightAirForceEnemyParent = transform.Find("2D/Enemy/AirForce/Right").gameObject;

        EffectParent = transform.Find("2D/Effect").gameObject;
        BulletParent_ = transform.Find("2D/Bullets").gameObject;

        Gold_ = transform.Find("Canvas/Gold/Gold").GetComponent<Text>();
        Gold_.transform.parent.gameObject.SetActive(false);
        GoldTextAnimator_ = transform.Find("Canvas/Gold/Gold").GetComponent<Animator>();
        Icon_ = transform.Find("Canvas/Gold/Icon").GetComponent<Image>();
        GetGoldAnimator_ = transform.Find("Canvas/Gold/Icon").GetComponent<Animator>();
        Wave_ = transform.Find("Canvas/Wave/Wave").GetComponent<Text>();
        Wave_.transform.parent.gameObject.SetActive(false);
        LeftEnemyComming_ = transform.Find("Canvas/LeftEnemyComming").gameObject;
        LeftEnemyComming_.SetActive(false);
        RightEnemyComming_ = transform.Find("Canvas/RightEnemyComming").gameObject;
        RightEnemyComming_.SetActive(false);

        SceneParent_ = transform.Find("2D/SceneRoot").gameObject;
        NormalScene_ = Resources.Load<GameObject>("Scenes/" + GlobalConfig.GetProtoLevelById(FightService.Instance.NowLevel.ID).LevelResource) ;
        Utility.AddChild(SceneParent_, GameObject.Instantiate(NormalScene_), false);
        RageScene_ = Resources.Load<GameObject>("Scenes/Root_Rage");

        Package_ = transform.Find("Canvas/Package").gameObject;
        LeftPackage_ = Package_.transform.Find("LeftPackage").gameObject;
        RightPackage_ = Package_.transform.Find("RightPackage").gameObject;
        Package_.SetActive(false);
        LeftPackage_.SetActive(false);
        RightPackage_.SetActive(false);

        ItemParent_ = transform.Find("Canvas/ItemPanel/Bg/Grid").gameObject;

        // Each subscription here is removed in OnDestroy, so a new one needs a matching removal
        // there.
        FightService.Instance.CreateEnemysEvent += CreateEnemysEvent;

        BuildService.Instance.CreateFortificationsEvent += CreateFortificationsEvent;
        BuildService.Instance.ResourceChangeEvent += GetResourceEvent;

        FuryStopWatch_ = transform.Find("Canvas/StopWatch").gameObject;
        CoutDown_ = FuryStopWatch_.transform.Find("Mask").GetComponent<Image>();
        Needle_ = FuryStopWatch_.transform.Find("Needle").gameObject;
        FuryStopWatch_.SetActive(false);

        PauseButton_ = transform.Find("Canvas/BackButton").gameObject;
        Utility.AddButtonListener(PauseButton_.transform, OnPauseBtnClick);
        PausePanel_ = transform.Find("Canvas/PausePanel").gameObject;
        PausePanel_.SetActive(false);

        BackBtn_ = transform.Find("Canvas/PausePanel/BackBtn").gameObject;
        TryAgainBtn_ = transform.Find("Canvas/PausePanel/TryAgain").gameObject;
        ContinueBtn_ = transform.Find("Canvas/PausePanel/Continue").gameObject;
        Utility.AddButtonListener(BackBtn_.transform, OnBackBtnClick);
        Utility.AddButtonListener(ContinueBtn_.transform, OnContinueBtnClick);
        Utility.AddButtonListener(TryAgainBtn_.transform, OnTryAgainBtnClick);

        DeadMask = transform.Find("Canvas/BackGround").GetComponent<CanvasGroup>();
        DeadMask.alpha = 0;
        PlayerSys.Instance.RefreshCoinEvent += UpdtaeCoin;
    }

   
    /// <summary>
    /// Orthographic size is half the visible height, so 6.4 / aspect fixes the visible width at
    /// 12.8 world units on any screen. At 1920x1080 the size is 6.4 / 1.777... = 3.6.
    /// </summary>
    void Start()
    {
        OrthographicSize = 6.4f / ((float)Screen.width / Screen.height);
        Camera.main.orthographicSize = OrthographicSize;
    }

    /// <summary>
    /// Order matters. The fight status is set first, InitFight builds the HUD and packages, and
    /// CreatePlayers then sets Playergroup_, which OnFuryButtomClick reads. The mission start is
    /// reported under the last fight level's number.
    /// </summary>
    public void BeginFight()
    {
        FightService.Instance.Fighting();
        TDGAMission.OnBegin(FightService.Instance.LastFightLevel.ToString());
        InitFight();
        CreatePlayers(FightService.Instance.Rolegroup);
        AudioControl.Instance.PlayMusic(AudioControl.MusicType.Game, true);
    }
   
    /// <summary>
    /// Adds one Item element per prototype under the item grid, appending to ItemElements without
    /// clearing it or the grid.
    /// </summary>
    void InitItem()
    {
        GameObject origin = Resources.Load<GameObject>("Elements/Item");
        foreach (var item in GlobalConfig.GetProtoItems())
        {
            GameObject newGameObject = GameObject.Instantiate(origin);
            Utility.AddChild(ItemParent_.gameObject, newGameObject, false);
            ItemElement element = new ItemElement(item.Value, newGameObject);
            element.SetInfo();
            ItemElements.Add(element);
        }
    }

    /// <summary>
    /// Visibility depends on level and tutorial progress. On level 1 nothing shows until
    /// MoveAndBuild is complete. On level 2 the packages show and Fury waits for the Fury guide. On
    /// other levels both show. Levels 3, 5 and 7 separately start the Stone, Seaweed or Poison
    /// guide if not yet complete.
    /// </summary>
    void InitFight()
    {
        Gold_.transform.parent.gameObject.SetActive(true);
        Package_.SetActive(true);
        InitPackage();
        if (FightService.Instance.NowLevel.ID == 1)
        {
            if (!PlayerSys.Instance.IscompleteGuide(GuideSys.GuideType.MoveAndBuild))
            {
                LeftPackage_.SetActive(false);
                RightPackage_.SetActive(false);
                Fury_.SetActive(false);
            }
            else
            {
                LeftPackage_.SetActive(true);
                RightPackage_.SetActive(true);
                if (!PlayerSys.Instance.IscompleteGuide(GuideSys.GuideType.Fury))
                {
                    Fury_.SetActive(false);
                }
                else
                {
                    Fury_.SetActive(true);
                }
            }
        }
        else if (FightService.Instance.NowLevel.ID == 2)
        {
            LeftPackage_.SetActive(true);
            RightPackage_.SetActive(true);
            if (!PlayerSys.Instance.IscompleteGuide(GuideSys.GuideType.Fury))
            {
                Fury_.SetActive(false);
            }
            else
            {
                Fury_.SetActive(true);
            }
        }
        else
        {
            LeftPackage_.SetActive(true);
            RightPackage_.SetActive(true);
            Fury_.SetActive(true);
        }
        if(FightService.Instance.NowLevel.ID == 3)
        {
            if (!PlayerSys.Instance.IscompleteGuide(GuideSys.GuideType.Stone))
            {
                GuideSys.Instance.BeginGuide(GuideSys.GuideType.Stone);
            }
        }
        else if (FightService.Instance.NowLevel.ID == 5)
        {
            if (!PlayerSys.Instance.IscompleteGuide(GuideSys.GuideType.Seaweed))
            {
                GuideSys.Instance.BeginGuide(GuideSys.GuideType.Seaweed);
            }
        }
        else if (FightService.Instance.NowLevel.ID == 7)
        {
            if (!PlayerSys.Instance.IscompleteGuide(GuideSys.GuideType.Poison))
            {
                GuideSys.Instance.BeginGuide(GuideSys.GuideType.Poison);
            }
        }


        // The Fury label shows the rage cost. Gold text and NowShowResourceNum start equal, so
        // RollingResource counts up from the current resource.
        FuryText_.text = GlobalConfig.Rage.SpendResourceNum.ToString();
        Wave_.text = FightService.Instance.NowWavesNum + "/" + FightService.Instance.AllWavesNum;
        Icon_.sprite = SpriteManager.Instance.GetSprite("icon_gold");
        Icon_.SetNativeSize();
        Gold_.text = BuildService.Instance.Resource.ToString();
        NowShowResourceNum = BuildService.Instance.Resource;

        Wave_.transform.parent.gameObject.SetActive(true);

        PauseButton_.transform.Find("Image").GetComponent<Image>().sprite = SpriteManager.Instance.GetSprite("icon_pause");
        PauseButton_.transform.Find("Image").GetComponent<Image>().SetNativeSize();

        InitItem();

        // The pause button is hidden during the listed guide types. None and any guide type not
        // listed leave it as it is.
        switch (GuideSys.Instance.GuideTypeInst)
        {
            case GuideSys.GuideType.MoveAndBuild:
            case GuideSys.GuideType.Fury:
            case GuideSys.GuideType.BuyItem:
            case GuideSys.GuideType.PriorityAttack:
            case GuideSys.GuideType.ChangeWeapon:
            case GuideSys.GuideType.FortificationDetails:
                PauseButton_.SetActive(false);
                break;
            case GuideSys.GuideType.None: break;
        }
    }

    /// <summary>
    /// All work is gated on the Fight status. Tutorial camera steps take priority over normal
    /// camera control: each eases the camera toward a target and finishes the step once within 0.05
    /// units.
    /// </summary>
    void Update()
    {
        #region 关于新手引导与战斗功能
        if (FightService.Instance.FightStatus == FightService.Status.Fight)
        {
            if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.MoveAndBuild && GuideSys.Instance.Step == (int)GuideSys.MoveAndBuild.SkipPackage)
            {
                CameraControl(PlayerGroup.Towards.Both);
                if (Vector3.Distance(Camera.main.transform.position, MidCamera) <= 0.05f)
                {
                    GuideSys.Instance.FinishOneStep();
                }
            }
            else if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.MoveAndBuild && GuideSys.Instance.Step == (int)GuideSys.MoveAndBuild.CameraToLeft)
            {
                // CameraControl uses no Time.deltaTime, so the pan keeps moving whatever the time
                // scale.
                Global.Instance.PauseGame();
                CameraControl(PlayerGroup.Towards.Left);
                if (Vector3.Distance(Camera.main.transform.position, LeftCamera) <= 0.05f)
                {
                    GuideSys.Instance.FinishOneStep();
                }
            }
            else if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.MoveAndBuild && GuideSys.Instance.Step == (int)GuideSys.MoveAndBuild.CameraToRight)
            {
                CameraControl(PlayerGroup.Towards.Right);
                if (Vector3.Distance(Camera.main.transform.position, RightCamera) <= 0.05f)
                {
                    GuideSys.Instance.FinishOneStep();
                }

            }
            else if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.MoveAndBuild && GuideSys.Instance.Step == (int)GuideSys.MoveAndBuild.CameraToMid)
            {
                CameraControl(PlayerGroup.Towards.Both);
                if (Vector3.Distance(Camera.main.transform.position, MidCamera) <= 0.05f)
                {
                    // A new delayed call is queued on each frame the camera stays within range,
                    // and UnPauseGame below runs every frame of this step. GuideSpecialFunction
                    // re-reads the guide state when each queued call fires.
                    Invoke("GuideSpecialFunction", 1f);
                }
                Global.Instance.UnPauseGame();

            }
            else if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.MoveAndBuild && GuideSys.Instance.Step == (int)GuideSys.MoveAndBuild.ShowBag)
            {
                // Reveals the packages that InitFight hid while MoveAndBuild was incomplete.
                LeftPackage_.SetActive(true);
                RightPackage_.SetActive(true);
                Global.Instance.ShowGuideText(3, Global.TextDir.MidTop, true);
                GuideSys.Instance.FinishOneStep();
            }
            else if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.MoveAndBuild && GuideSys.Instance.Step == (int)GuideSys.MoveAndBuild.ShowDialog)
            {
                Global.Instance.ShowGuideText(19, Global.TextDir.MidTop, true);
                GuideSys.Instance.FinishOneStep();
            }
            else
            {
                CameraControl();
            }
            // Taps are read on every fight frame, including during the tutorial camera steps.
            PlayerstateListen();

            // When the rage timer runs out, rage ends, the normal scene returns, and the stopwatch
            // plays its end animation before hiding. In the last AllFuryCountDownTime_ seconds,
            // the stopwatch shows and updates every frame.
            if (FightService.Instance.Rolegroup.IsRage_)
            {
                if (FightService.Instance.Rolegroup.RageTimer_.IsTimeOut())
                {
                    FuryAnimator_.Play("SkullRed_ani");
                    FightService.Instance.Rolegroup.EndRage();
                    ChangeSceneToNormal();
                    new Task(PlayStopWatch());
                }
                else if (FightService.Instance.Rolegroup.RageTimer_.GetRemain() <= AllFuryCountDownTime_)
                {
                    FuryStopWatch_.SetActive(true);
                    RageCountDown();
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Plays the end animation, waits StopWatchAnimTime seconds of scaled time, then hides the
    /// stopwatch.
    /// </summary>
    IEnumerator PlayStopWatch()
    {
        FuryStopWatch_.GetComponent<Animator>().Play("StopWatch_ani");
        yield return new WaitForSeconds(StopWatchAnimTime);
        FuryStopWatch_.SetActive(false);
    }

    /// <summary>
    /// Rebuilds both packages from the player's package list. It clears old UI children and both
    /// dictionaries, then creates a left and a right FortificationElement per id. Dictionary.Add
    /// throws if two ids map to the same fortification type.
    /// </summary>
    public void InitPackage(bool isOpenPackage = false)
    {
        Utility.ClearChild(LeftPackage_);
        Utility.ClearChild(RightPackage_);
        LeftPackages.Clear();
        RightPackages.Clear();
        GameObject origin = Resources.Load<GameObject>("Elements/FortificationItem");
        List<int> list = PlayerSys.Instance.GetPackage();
        for (int i = 0; i < list.Count; ++i)
        {
            GameObject leftItem = GameObject.Instantiate(origin);
            Utility.AddChild(LeftPackage_, leftItem, false);
            FortificationElement leftFortificationElement = new FortificationElement(leftItem,Def.Direction.Left, GlobalConfig.GetProtoFortificationById(list[i]),  0);
            leftFortificationElement.SetInformation();
            LeftPackages.Add(leftFortificationElement.Fortification.Type, leftFortificationElement);
            GameObject rightItem = GameObject.Instantiate(origin);
            Utility.AddChild(RightPackage_, rightItem, false);
            FortificationElement rightFortificationElement = new FortificationElement(rightItem, Def.Direction.Right, GlobalConfig.GetProtoFortificationById(list[i]), 0);
            rightFortificationElement.SetInformation();
            RightPackages.Add(rightFortificationElement.Fortification.Type, rightFortificationElement);
        }
    }

    /// <summary>
    /// A press over UI is ignored. Otherwise a press in the right half of the screen calls
    /// ChangeToNextState and one in the left half calls ChangeToLastState. A press on a collider
    /// tagged AirForce skips this. Tutorial steps can also swallow the press: any press during
    /// MoveAndBuild, and presses before PointLeft during the Fury guide.
    /// </summary>
    void PlayerstateListen()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // On mobile the UI check is made for touch id 0.
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Debugger.Log(Input.GetTouch(0).fingerId.ToString());
                if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(0))
                {
                    return;
                }
            }
            else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer
                || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer)
            {
                if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
                {
                    return;
                }
            }
            else
            {
                // On other platforms the press is logged and then handled as usual.
                Debugger.Log("在不兼容的平台上");
            }
            // The screen position is converted to world space and tested against 2D colliders. A
            // miss or any collider not tagged AirForce falls through to the handling below.
            Collider2D collider = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));//鼠标点击其他部位的点击状态变换
            if (collider == null || !collider.gameObject.CompareTag("AirForce"))
            {
                if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.MoveAndBuild)
                {
                    return;
                }
                if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.Fury)
                {
                    // Any press advances CloseDialog and ClickAnyWhere. The check below then
                    // decides whether the same press also turns the group, depending on whether
                    // the new step is before PointLeft.
                    if (GuideSys.Instance.Step == (int)GuideSys.Fury.CloseDialog)
                    {
                        Global.Instance.HintGuideText(true);
                        GuideSys.Instance.FinishOneStep();
                        Invoke("GuideSpecialFunction", 3f);
                    }
                    else if (GuideSys.Instance.Step == (int)GuideSys.Fury.ClickAnyWhere)
                    {
                        Global.Instance.HintGuideText();
                        Global.Instance.HintGuideHand();
                        GuideSys.Instance.FinishOneStep();
                    }
                    if (GuideSys.Instance.Step < (int)GuideSys.Fury.PointLeft)
                    {
                        return;
                    }
                }
                else if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.Seaweed)
                {
                    if (GuideSys.Instance.Step == (int)GuideSys.Seaweed.ShowDialog)
                    {
                        Global.Instance.HintGuideText(true);
                        Global.Instance.ShowGuideText(25, Global.TextDir.MidTop, false);
                        Global.Instance.ShowGuideHand(LeftPackages[GameDef.FortificationType.Seaweed].FortificationGameobject.transform.position);
                        GuideSys.Instance.FinishOneStep();

                    }
                }
                // The test is against half the screen width in pixels. On a 1920-wide screen a
                // press at x = 961 counts as right and x = 960 as left.
                if (Input.mousePosition.x > Screen.width / 2.0f)//鼠标在右屏
                {
                    FightService.Instance.Rolegroup.ChangeToNextState();
                }
                else//鼠标在左屏
                {
                    FightService.Instance.Rolegroup.ChangeToLastState();
                    if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.Fury)
                    {
                        if (GuideSys.Instance.Step == (int)GuideSys.Fury.PointLeft)
                        {
                            Global.Instance.HintGuideText();
                            Global.Instance.HintGuideHand();
                            GuideSys.Instance.FinishOneStep();
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// With no argument the camera follows the group's NowToward, and a caller can force a facing
    /// instead. Side facings zoom to the scaled size and move to a side target, Both returns to the
    /// base size at centre, and Invalid leaves the camera alone. Moving from x 0 toward -1.5 gives
    /// -0.105 after one frame.
    /// </summary>
    void CameraControl(PlayerGroup.Towards playerStatus = PlayerGroup.Towards.Invalid)
    {
        switch (playerStatus != PlayerGroup.Towards.Invalid ? playerStatus : FightService.Instance.Rolegroup.NowToward)
        {
            case PlayerGroup.Towards.Left:
                Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, OrthographicSize * BesideCameraSize / Def.Screen.Size, CameraScaleCoefficient);
                Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, LeftCamera, CameraMoveCoefficient);
                break;
            case PlayerGroup.Towards.Both:
                Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, OrthographicSize, CameraScaleCoefficient);
                Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, MidCamera, CameraMoveCoefficient);
                break;
            case PlayerGroup.Towards.Right:
                Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, OrthographicSize * BesideCameraSize / Def.Screen.Size, CameraScaleCoefficient);
                Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, RightCamera, CameraMoveCoefficient);
                break;
        }
    }

    /// <summary>
    /// Kinds of runtime objects that SetParent files under a shared parent.
    /// </summary>
    public enum GameObjectType
    {
        Effect,
        Bullets
    }

    /// <summary>
    /// Effects go under EffectParent and bullets under BulletParent_. Any other value is ignored.
    /// </summary>
    public void SetParent(GameObject obj, GameObjectType objType)
    {
        switch (objType)
        {
            case GameObjectType.Effect:
                Utility.AddChild(EffectParent, obj, true);
                break;
            case GameObjectType.Bullets:
                Utility.AddChild(BulletParent_, obj, true);
                break;
            default: break;
        }
    }

    /// <summary>
    /// Looks up the entry for that side and type. A type missing from the side's package, or a
    /// direction other than Left or Right, is skipped without error.
    /// </summary>
    public void RefreshFortificationMaskActive(GameDef.FortificationType type, Def.Direction direction, bool isMask)
    {
        switch (direction)
        {
            case Def.Direction.Left:
                if (LeftPackages.ContainsKey(type))
                {
                    LeftPackages[type].SetMaskActive(isMask);
                }
                break;
            case Def.Direction.Right:
                if (RightPackages.ContainsKey(type))
                {
                    RightPackages[type].SetMaskActive(isMask);
                }
                break;
            default: break;
        }
    }

    /// <summary>
    /// Uses the same lookup as RefreshFortificationMaskActive, passing the progress value to the
    /// entry's mask.
    /// </summary>
    public void RefreshFortificationMaskProcess(GameDef.FortificationType type, Def.Direction direction, float process)
    {
        switch (direction)
        {
            case Def.Direction.Left:
                if (LeftPackages.ContainsKey(type))
                {
                    LeftPackages[type].SetMaskProcess(process);
                }
                break;
            case Def.Direction.Right:
                if (RightPackages.ContainsKey(type))
                {
                    RightPackages[type].SetMaskProcess(process);
                }
                break;
            default: break;
        }
    }
    /// <summary>
    /// Checks run in order. On level 1, nothing happens before MoveAndBuild is done. In the Fury
    /// guide, a press before ShowFury does nothing and a press at ShowFury hides the hint and
    /// advances. A zero time scale blocks the press, and an active rage shows a dialog. Enough
    /// resource starts rage and the rage scene, otherwise another dialog shows.
    /// </summary>
    void OnFuryButtomClick()
    {
        if(FightService.Instance.NowLevel.ID == 1 && !PlayerSys.Instance.IscompleteGuide(GuideSys.GuideType.MoveAndBuild))
        {
            return;
        }
        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.Fury)
        {
            if (GuideSys.Instance.Step == (int)GuideSys.Fury.ShowFury)
            {
                Global.Instance.HintGuideHand();
                Global.Instance.HintGuideText();
                GuideSys.Instance.FinishOneStep();
            }
            else if (GuideSys.Instance.Step < (int)GuideSys.Fury.ShowFury)
            {
                return;
            }
        }
        if (Time.timeScale == 0)
        {
            return;
        }
        // Playergroup_ is set only in CreatePlayers, so BeginFight must have run before this
        // button works.
        if (Playergroup_.IsRage_)
        {
            Global.Instance.ShowDialog(14);
            return;
        }
        // The test is inclusive: with a cost of 100 and exactly 100 resource, rage starts.
        if (BuildService.Instance.Resource >= GlobalConfig.Rage.SpendResourceNum)
        {
            FuryAnimator_.Play("RageRed_ani");
            ChangeSceneToRage();
            FightService.Instance.Rolegroup.Rage();
        }
        else
        {
            Global.Instance.ShowDialog(18);
        }
    }

    /// <summary>
    /// Replaces every child of SceneParent_ with a fresh rage scene. ChangeSceneToNormal reverses
    /// this with a new level-scene copy, so state inside the old scene objects is lost.
    /// </summary>
    public void ChangeSceneToRage()
    {
        Utility.ClearChild(SceneParent_);
        Utility.AddChild(SceneParent_, GameObject.Instantiate(RageScene_), false);
    }

    void ChangeSceneToNormal()
    {
        Utility.ClearChild(SceneParent_);
        Utility.AddChild(SceneParent_, GameObject.Instantiate(NormalScene_), false);
    }

    public void PlayGetGoldAnimation()
    {
        GetGoldAnimator_.Play("gold_get");
        GoldTextAnimator_.Play("gold_text");
    }

    /// <summary>
    /// Stores the group for OnFuryButtomClick, then instantiates each role's model, named by its
    /// PlayerResource, under the matching side parent. Both objects are then handed to the group.
    /// </summary>
    void CreatePlayers(PlayerGroup playergroup)
    {
        Playergroup_ = playergroup;
        GameObject leftRoleGameObject = Instantiate(Resources.Load<GameObject>("Roles/Model/" + playergroup.LeftRole.PlayerInfo.PlayerResource));
        Utility.AddChild(LeftRoleParentGameobject_, leftRoleGameObject, false);
        GameObject rightRoleGameObject = Instantiate(Resources.Load<GameObject>("Roles/Model/" + playergroup.RightRole.PlayerInfo.PlayerResource));
        Utility.AddChild(RightRoleParentGameobject_, rightRoleGameObject, false);
        playergroup.ConnectGameObject(leftRoleGameObject, rightRoleGameObject);
    }

    /// <summary>
    /// Handles one wave for one side. It updates the wave counter, spawns every enemy with an HP
    /// bar from the pool, shows that side's incoming marker, then advances any tutorial waiting on
    /// this wave. The first enemy spawns at the parent's position and each later one is pushed
    /// outward by a random 0 to 3 units; a right parent at x 8 with offset 1.2 gives x 9.2.
    /// </summary>
    void CreateEnemysEvent(List<GameDef.EnemyDefine> enemyInfos, Def.Direction direction)//创建敌人
    {
        Wave_.text = FightService.Instance.NowWavesNum + "/" + FightService.Instance.AllWavesNum;
        for (int i = 0; i < enemyInfos.Count; ++i)
        {
            float random = i == 0 ? 0 : UnityEngine.Random.Range(0f, ENEMY_CREATE_OFFSET);//随机生成偏移
            Transform enemyParent = null;
            GameObject parent = null;
            Vector2 newPosition = Vector2.down;
            if (direction == Def.Direction.Left)
            {
                if (enemyInfos[i].EnemyType == GameDef.EnemyType.Army)
                {
                    parent = LeftArmyEnemyParent;
                    enemyParent = LeftArmyEnemyParent.transform;
                }
                else if (enemyInfos[i].EnemyType == GameDef.EnemyType.AirForce)
                {
                    parent = LeftAirForceEnemyParent;
                    enemyParent = LeftAirForceEnemyParent.transform;
                    // The first AirForce enemy spawned before PriorityAttack is complete starts
                    // that guide. The second condition keeps it from restarting while it runs.
                    if (!PlayerSys.Instance.IscompleteGuide(GuideSys.GuideType.PriorityAttack) && GuideSys.Instance.GuideTypeInst != GuideSys.GuideType.PriorityAttack)
                    {
                        GuideSys.Instance.BeginGuide(GuideSys.GuideType.PriorityAttack);
                    }
                }
                newPosition = new Vector2(enemyParent.position.x - random, enemyParent.position.y);
            }
            else
            {
                if (enemyInfos[i].EnemyType == GameDef.EnemyType.Army)
                {
                    parent = RightArmyEnemyParent;
                    enemyParent = RightArmyEnemyParent.transform;
                }
                else if (enemyInfos[i].EnemyType == GameDef.EnemyType.AirForce)
                {
                    parent = RightAirForceEnemyParent;
                    enemyParent = RightAirForceEnemyParent.transform;
                    if (!PlayerSys.Instance.IscompleteGuide(GuideSys.GuideType.PriorityAttack) && GuideSys.Instance.GuideTypeInst != GuideSys.GuideType.PriorityAttack)
                    {
                        GuideSys.Instance.BeginGuide(GuideSys.GuideType.PriorityAttack);
                    }
                }
                newPosition = new Vector2(enemyParent.position.x + random, enemyParent.position.y);
            }
            var enemyGameobject = Resources.Load<GameObject>("Enemy/Model/" + enemyInfos[i].EnemyResourceID);
            GameObject enemyModel = GameObjectPool.Instance.GetGameObject(enemyGameobject, newPosition, Quaternion.identity, true);
            // A null pool result ends the whole handler. The remaining enemies, the incoming
            // marker and the tutorial steps are all skipped for this wave.
            if (enemyModel == null)
            {
                Debugger.LogError("没找到怪物资源");
                return;
            }
            Utility.AddChild(parent, enemyModel, true);
            GameObject hp = GameObjectPool.Instance.GetGameObject(Resources.Load<GameObject>("Enemy/HP"), newPosition, Quaternion.identity, false);
            Utility.AddChild(HPParent, hp, true);
            // The HP bar takes HPParent's local scale.
            hp.transform.localScale = hp.transform.parent.localScale;
            Enemy enemy = ObjectPool<Enemy>.Instance.getObject();
            // Models and HP bars are named by their index within this wave, so names repeat across
            // waves.
            enemyModel.name = i.ToString();
            hp.name = i.ToString();
            enemy.SetInformation(enemyInfos[i], direction, enemyModel,hp);
        }
        if (direction == Def.Direction.Left)
        {
            LeftEnemyComming_.SetActive(true);
        }
        else if (direction == Def.Direction.Right)
        {
            RightEnemyComming_.SetActive(true);
        }
        // Tutorial steps are keyed to wave counts. The Stone guide waits for wave 1 on the right
        // and wave 3 on the left and points at that side's Stone entry, which must exist in the
        // package.
        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.Fury)
        {
            if (GuideSys.Instance.Step == (int)GuideSys.Fury.WaitLeftEnemy)
            {
                Global.Instance.ShowGuideText(20, Global.TextDir.RightTop, true);
                GuideSys.Instance.FinishOneStep();
            }
            else if (FightService.Instance.NowWavesNum == 2 && GuideSys.Instance.Step == (int)GuideSys.Fury.ShowFury)
            {
                Invoke("GuideSpecialFunction", 3f);
            }
            else if (FightService.Instance.NowWavesNum == 3 && GuideSys.Instance.Step == (int)GuideSys.Fury.WaitForthEnemyWave)
            {
                Global.Instance.ShowGuideText(21, Global.TextDir.MidTop, false);
                Global.Instance.ShowGuideHand(new Vector3(3 * Screen.width / 4.0f, Screen.height / 2.0f, 0), true, false);
                GuideSys.Instance.FinishOneStep();
            }
        }
        else if(GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.Stone)
        {
            if(FightService.Instance.NowWavesNum == 1 && GuideSys.Instance.Step == (int)GuideSys.Stone.WaitRightEnemy)
            {
                Global.Instance.ShowGuideText(23, Global.TextDir.MidTop, false);
                Global.Instance.ShowGuideHand(RightPackages[GameDef.FortificationType.Stone].FortificationGameobject.transform.position,true);
                GuideSys.Instance.FinishOneStep();
            }
            else if (FightService.Instance.NowWavesNum == 3 && GuideSys.Instance.Step == (int)GuideSys.Stone.WaitLeftEnemy)
            {
                Global.Instance.ShowGuideText(23, Global.TextDir.MidTop, false);
                Global.Instance.ShowGuideHand(LeftPackages[GameDef.FortificationType.Stone].FortificationGameobject.transform.position, true);
                GuideSys.Instance.FinishOneStep();
            }
        }else if(GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.Seaweed)
        {
            if(FightService.Instance.NowWavesNum ==1 && GuideSys.Instance.Step ==(int)GuideSys.Seaweed.WaitLeftEnemy)
            {
                Global.Instance.ShowGuideText(24, Global.TextDir.MidTop, true);
                GuideSys.Instance.FinishOneStep();
            }
        }
        else if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.Poison)
        {
            if (FightService.Instance.NowWavesNum == 3 && GuideSys.Instance.Step == (int)GuideSys.Poison.WaitRightEnemy)
            {
                Global.Instance.ShowGuideText(26, Global.TextDir.MidTop,false);
                Global.Instance.ShowGuideHand(RightPackages[GameDef.FortificationType.Peg].FortificationGameobject.transform.position, false);
                GuideSys.Instance.FinishOneStep();
                Invoke("GuideSpecialFunction", 4f);
            }
        }
        // Starts UseItem at the first item with a positive count and points at it. A call to
        // GuideSpecialFunction is queued for 6 seconds later, and it ends the guide if the step is
        // then ClickBomb.
        if (!PlayerSys.Instance.IscompleteGuide(GuideSys.GuideType.UseItem) && GuideSys.Instance.GuideTypeInst != GuideSys.GuideType.UseItem)
        {
            for(int i = 0; i < ItemElements.Count; ++i)
            {
                if(ItemElements[i].Number >0)
                {
                    GuideSys.Instance.BeginGuide(GuideSys.GuideType.UseItem);
                    Global.Instance.ShowGuideHand(ItemElements[i].CurrentItem_.transform.position, false);
                    GuideSys.Instance.FinishOneStep();
                    Invoke("GuideSpecialFunction", 6f);
                    break;
                }
            }
        }
    }
    
    /// <summary>
    /// Dispatches a built fortification by type. Building stacks near the roles; Stone, Peg and
    /// Seaweed are placed at fixed distances, with a sound for Stone and Peg. Other types are not
    /// placed.
    /// </summary>
    void CreateFortificationsEvent(Fortification fortification)
    {
        switch (fortification.FortificationInfo.Type)
        {
            case GameDef.FortificationType.Building:
                BuildingShow(fortification);
                break;
            case GameDef.FortificationType.Stone:
                AudioControl.Instance.PlaySound(AudioControl.SounType.Stone);
                StartCoroutine(TrapStone(fortification));
                break;
            case GameDef.FortificationType.Peg:
                AudioControl.Instance.PlaySound(AudioControl.SounType.Poison);
                StartCoroutine(PegShow(fortification));
                break;
            case GameDef.FortificationType.Seaweed:
                StartCoroutine(SeaweedShow(fortification));
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Buildings stack upward at x ±0.6 with y = FORTIFICATIONY + count * FORTIFICATIONY_INCR,
    /// using the side list's count at this moment. A count of 2 gives -1.21 + 1.44 = 0.23. The
    /// group then rises on that side.
    /// </summary>
    void BuildingShow(Fortification fortification)
    {
        float x = fortification.Dir == Def.Direction.Left ? -FORTIFICATIONX : FORTIFICATIONX;
        int number = fortification.Dir == Def.Direction.Left ? BuildService.Instance.LeftFortificationList.Count : BuildService.Instance.RightFortificationList.Count;
        GameObject fortificationGameobject = Instantiate(Resources.Load<GameObject>("Fortification/" + fortification.FortificationInfo.Icon), new Vector2(x, FORTIFICATIONY + number * FORTIFICATIONY_INCR), Quaternion.Euler(Vector2.zero));
        AfterCreateFortifications(fortification, fortificationGameobject);
        FightService.Instance.Rolegroup.Rise(fortification.Dir);
    }

    /// <summary>
    /// Places the stone at x ±Stone on the ground line and finishes the build. It then waits the
    /// trap's BornAnimationTime before shaking the camera; the left stone lands at (-2, -1.21).
    /// </summary>
    IEnumerator TrapStone(Fortification fortification)
    {
        GameObject fortificationGameobject;
        if (fortification.Dir == Def.Direction.Left)
        {
            fortificationGameobject = Instantiate(Resources.Load<GameObject>("Fortification/" + fortification.FortificationInfo.Icon), new Vector2(-Stone, FORTIFICATIONY), Quaternion.Euler(Vector2.zero));
        }
        else
        {
            fortificationGameobject = Instantiate(Resources.Load<GameObject>("Fortification/" + fortification.FortificationInfo.Icon), new Vector2(Stone, FORTIFICATIONY), Quaternion.Euler(Vector2.zero));
        }
        if (fortificationGameobject == null)
        {
            yield break;
        }
        AfterCreateFortifications(fortification, fortificationGameobject);
        yield return new WaitForSeconds(fortification.TrapDefineInst.BornAnimationTime);
        Camera.main.GetComponent<CameraShake>().Shake();
    }

    /// <summary>
    /// Peg is placed at x ±LurKer on the ground line and, unlike TrapStone, waits for nothing after
    /// creation.
    /// </summary>
    IEnumerator PegShow(Fortification fortification)
    {
        GameObject fortificationGameobject;
        if (fortification.Dir == Def.Direction.Left)
        {
            fortificationGameobject = Instantiate(Resources.Load<GameObject>("Fortification/" + fortification.FortificationInfo.Icon), new Vector2(-LurKer, FORTIFICATIONY), Quaternion.Euler(Vector2.zero));
        }
        else
        {
            fortificationGameobject = Instantiate(Resources.Load<GameObject>("Fortification/" + fortification.FortificationInfo.Icon), new Vector2(LurKer, FORTIFICATIONY), Quaternion.Euler(Vector2.zero));
        }
        if (fortificationGameobject == null)
        {
            yield break;
        }
        AfterCreateFortifications(fortification, fortificationGameobject);
    }

    /// <summary>
    /// Seaweed is placed at x ±4.6 on the ground line with no sound and no wait.
    /// </summary>
    IEnumerator SeaweedShow(Fortification fortification)
    {
        GameObject fortificationGameobject;
        if (fortification.Dir == Def.Direction.Left)
        {
            fortificationGameobject = Instantiate(Resources.Load<GameObject>("Fortification/" + fortification.FortificationInfo.Icon), new Vector2(-Seaweed, FORTIFICATIONY), Quaternion.Euler(Vector2.zero));
        }
        else
        {
            fortificationGameobject = Instantiate(Resources.Load<GameObject>("Fortification/" + fortification.FortificationInfo.Icon), new Vector2(Seaweed, FORTIFICATIONY), Quaternion.Euler(Vector2.zero));
        }
        if (fortificationGameobject == null)
        {
            yield break;
        }
        AfterCreateFortifications(fortification, fortificationGameobject);
    }

    /// <summary>
    /// These final steps are shared. The object is linked to the fortification and parented under
    /// its side. BuildService is then told the build finished, and the build effect for that side
    /// ends.
    /// </summary>
    void AfterCreateFortifications(Fortification fortification, GameObject fortificationGameobject)
    {
        fortification.ConnectGameObject(fortificationGameobject);
        Utility.AddChild(fortification.Dir == Def.Direction.Left ? LeftFortificationParent : RightFortificationParent, fortificationGameobject, true);
        BuildService.Instance.FinishBuilding(fortification);
        BuildService.Instance.EndBuildEffect(fortification.Dir);
    }

    /// <summary>
    /// Sets the gold text to the current resource at once. A RollingResource running at the same
    /// time overwrites it on its next frame.
    /// </summary>
    void GetResourceEvent()
    {
        Gold_.text = BuildService.Instance.Resource.ToString();
    }

    /// <summary>
    /// Animates the gold text from NowShowResourceNum to the current resource over about 2 seconds
    /// of scaled time, then sets both to the real value. The first yield skips one frame before
    /// counting starts.
    /// </summary>
    public IEnumerator RollingResource()
    {
        float maxTime = 2f;
        float duringTime = 0f;
        yield return null;
        while (duringTime < maxTime)
        {
            duringTime += Time.deltaTime;
            // Spreads the remaining gap between the shown and real gold over the time left, so the
            // counter lands on the real value near the end of the 2 seconds. For example, a gap of
            // 100 with deltaTime 0.02 and 1 s left adds (int)(100*0.02/1) = 2. The cast truncates,
            // so small gaps can add 0 on a frame. The time left is at least one frame, so the last
            // pass adds the whole gap.
            int addResource = (int)((BuildService.Instance.Resource - NowShowResourceNum) * Time.deltaTime / Mathf.Max(maxTime - duringTime, Time.deltaTime));
            int nextNum = NowShowResourceNum + addResource;
            // If the next value would reach or pass the real resource, text and NowShowResourceNum
            // jump to it. A drop jumps at once: shown 100, real 50 and add -1 give 99, which is
            // not below 50, so 50 is shown.
            Gold_.text = nextNum < BuildService.Instance.Resource ? nextNum.ToString() : BuildService.Instance.Resource.ToString();
            NowShowResourceNum += nextNum < BuildService.Instance.Resource ? addResource : BuildService.Instance.Resource - NowShowResourceNum;
            yield return null;
        }
        NowShowResourceNum = BuildService.Instance.Resource;
        Gold_.text = BuildService.Instance.Resource.ToString();

    }

    /// <summary>
    /// Maps the final countdown seconds to 0..1. With 1.5 s remaining, f = 0.5, giving half fill
    /// and the needle at -180 degrees; at 0 s the needle completes a full clockwise turn.
    /// </summary>
    public void RageCountDown()
    {
        float f = (AllFuryCountDownTime_ - FightService.Instance.Rolegroup.RageTimer_.GetRemain()) / AllFuryCountDownTime_;
        CoutDown_.fillAmount = f;
        Needle_.transform.eulerAngles = new Vector3(0, 0, -360 * f);
    }

    /// <summary>
    /// In the Ready status the button returns to the start scene. During the fight it opens the
    /// pause panel and pauses.
    /// </summary>
    void OnPauseBtnClick()
    {
        if (FightService.Instance.FightStatus == FightService.Status.Ready)
        {
            SceneControl.ChangeScene(SceneControl.SceneStatus.Start);
        }
        if (FightService.Instance.FightStatus == FightService.Status.Fight)
        {
            PausePanel_.SetActive(true);
            Global.Instance.PauseGame();
        }
    }

    /// <summary>
    /// Closes the panel and unpauses before restarting the last level through StartFightReady.
    /// </summary>
    void OnTryAgainBtnClick()
    {
        PausePanel_.SetActive(false);
        Global.Instance.UnPauseGame();
        FightService.Instance.StartFightReady(FightService.Instance.LastFightLevel);
    }

    void OnBackBtnClick()
    {
        Global.Instance.UnPauseGame();
        SceneControl.ChangeScene(SceneControl.SceneStatus.Start);
    }

    void OnContinueBtnClick()
    {
        PausePanel_.SetActive(false);
        Global.Instance.UnPauseGame();
    }

    /// <summary>
    /// Removes the handlers Awake added to the service and player instances, which would otherwise
    /// keep calling into this destroyed component. Coroutines started on it are then stopped.
    /// </summary>
    public void OnDestroy()
    {
        FightService.Instance.CreateEnemysEvent -= CreateEnemysEvent;

        BuildService.Instance.CreateFortificationsEvent -= CreateFortificationsEvent;
        BuildService.Instance.ResourceChangeEvent -= GetResourceEvent;
        PlayerSys.Instance.RefreshCoinEvent -= UpdtaeCoin;
        StopAllCoroutines();
    }

    /// <summary>
    /// The player's stored gold changed; the text keeps showing the battle resource.
    /// </summary>
    public void UpdtaeCoin()
    {
        GetResourceEvent();
    }
    /// <summary>
    /// This is the target of this class's delayed Invoke calls. It re-reads the guide state when it
    /// fires, so a call whose step has moved on may fall to a later branch or do nothing. Branches
    /// are tried in order, and the third tests wave 2 and step value 4 without the guide type, then
    /// shows the Fury button with a hand on it.
    /// </summary>
    void GuideSpecialFunction()
    {
        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.MoveAndBuild && GuideSys.Instance.Step == (int)GuideSys.MoveAndBuild.CameraToMid)
        {
            GuideSys.Instance.FinishOneStep();
        }
        else if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.Fury && GuideSys.Instance.Step == (int)GuideSys.Fury.WaitEnemyInRightRoleRange)
        {
            Global.Instance.ShowGuideText(22, Global.TextDir.MidTop,false);
            Global.Instance.ShowGuideHand(new Vector3(Screen.width / 4.0f, Screen.height / 2.0f, 0), true);
            GuideSys.Instance.FinishOneStep();
        }
        else if (FightService.Instance.NowWavesNum == 2 && GuideSys.Instance.Step == 4)
        {
            Fury_.SetActive(true);
            Global.Instance.ShowGuideHand(Fury_.transform.position, true);
            Global.Instance.ShowGuideText(5, Global.TextDir.MidTop, false);
        }
        else if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.Poison)
        {
            if (GuideSys.Instance.Step == (int)GuideSys.Poison.ClickSeaweed)
            {
                Global.Instance.HintGuideText();
                Global.Instance.HintGuideHand();
                GuideSys.Instance.FinishOneStep();
            }
        }
        else if(GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.UseItem)
        {
            if(GuideSys.Instance.Step ==(int)GuideSys.UseItem.ClickBomb)
            {
                Global.Instance.HintGuideHand();
                GuideSys.Instance.EndGuide();
            }
        }
    }
}
