/*
 * Card for one fortification in one side's build bar. It shows the fortification's background
 * color, icon and cost, and on tap asks BuildService to build it for that side. The click handler
 * first passes through gates for the move-and-build, stone and seaweed guides. It returns early
 * when the current guide step rejects this card, and advances the guide when the step matches. A
 * fill mask is driven from outside through SetMaskActive and SetMaskProcess.
 * Fight.RefreshFortificationMaskActive is called before some builds.
 */
using UnityEngine;
using UnityEngine.UI;


public class FortificationElement
{
    public GameObject FortificationGameobject;
    private GameObject Root_;
    public GameDef.FortificationDefine Fortification;
    public Def.Direction Direction;
    public bool IsEquiped;

    private Image Background_;
    public Image Icon;
    private Text Cost_;
    private Image Mask_;
    private Animator MaskAnimator_;

    /// <summary>
    /// Fortification defaults to null, but SetInformation and the click handler both read it, so it
    /// must be assigned before either runs. index is not read here.
    /// </summary>
    public FortificationElement(GameObject fortificationItem, Def.Direction direction,GameDef.FortificationDefine fortification = null,int index= 0)
    {
        FortificationGameobject = fortificationItem;
        this.Fortification = fortification;
        Direction = direction;

        Root_ = fortificationItem.transform.Find("Root").gameObject;
        Background_ = Root_.transform.Find("Bg").GetComponent<Image>();
        Icon = Root_.transform.Find("Icon").GetComponent<Image>();
        Cost_ = Root_.transform.Find("Cost").GetComponent<Text>();
        Mask_ = Root_.transform.Find("Mask").GetComponent<Image>();
        // The mask starts hidden until SetMaskActive shows it.
        Mask_.gameObject.SetActive(false);
        MaskAnimator_ = Root_.GetComponent<Animator>();
        Utility.AddButtonListener(fortificationItem.transform, OnButtonClick);
    }

    public void SetInformation()
    {
        // Each of the four types picks a background card sprite; any other type keeps the current
        // background.
        switch(this.Fortification.Type)
        {
            case GameDef.FortificationType.Building:
                Background_.sprite = SpriteManager.Instance.GetSprite("card_green_di");
                break;
            case GameDef.FortificationType.Peg:
                Background_.sprite = SpriteManager.Instance.GetSprite("card_read_di");
                break;
            case GameDef.FortificationType.Stone:
                Background_.sprite = SpriteManager.Instance.GetSprite("card_yellow_di");
                break;
            case GameDef.FortificationType.Seaweed:
                Background_.sprite = SpriteManager.Instance.GetSprite("card_blue_di");
                break;

        }
        Icon.sprite = SpriteManager.Instance.GetSprite(this.Fortification.Icon);
        Cost_.text = this.Fortification.SpendResourceNum.ToString();
    }

    private void OnButtonClick()
    {
           
        // While the game is paused during the buy-fortification guide, taps are ignored.
        if (Time.timeScale == 0 && GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.BuyFortification)
        {
            return;
        }

        // In the move-and-build guide, the BuildOne and BuildTwo steps each advance the guide and
        // go on to build. Any other step below BuildTwo blocks the tap, and later steps pass
        // through.
        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.MoveAndBuild)
        {
            if (GuideSys.Instance.Step == (int)GuideSys.MoveAndBuild.BuildOne)
            {
                Global.Instance.HintGuideText(true);
                GuideSys.Instance.FinishOneStep();
            }
            else if (GuideSys.Instance.Step == (int)GuideSys.MoveAndBuild.BuildTwo)
            {
                Global.Instance.HintGuideText(true);
                GuideSys.Instance.FinishOneStep();
            }
            else if (GuideSys.Instance.Step < (int)GuideSys.MoveAndBuild.BuildTwo)
            {
                return;
            }
        }

        // In the stone guide, a side's cards wait for that side's stone step. At that step only
        // the stone card advances the guide and others are blocked. Earlier steps block every
        // card, and later steps pass.
        if(GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.Stone)
        {
            if(Direction == Def.Direction.Right)
            {
                if(GuideSys.Instance.Step == (int)GuideSys.Stone.ClickRightStone)
                {
                    if(this.Fortification.Type == GameDef.FortificationType.Stone)
                    {
                        Global.Instance.HintGuideText(false);
                        Global.Instance.HintGuideHand();
                        GuideSys.Instance.FinishOneStep();
                    }
                    else
                    {
                        return;
                    }
                }
                else if (GuideSys.Instance.Step < (int)GuideSys.Stone.ClickRightStone)
                {
                    return;
                }
            }
            else if(Direction == Def.Direction.Left)
            {
                if (GuideSys.Instance.Step == (int)GuideSys.Stone.ClickLeftStone)
                {
                    if (this.Fortification.Type == GameDef.FortificationType.Stone)
                    {
                        Global.Instance.HintGuideText(false);
                        Global.Instance.HintGuideHand();
                        GuideSys.Instance.FinishOneStep();
                    }
                    else
                    {
                        return;
                    }
                }
                else if (GuideSys.Instance.Step < (int)GuideSys.Stone.ClickLeftStone)
                {
                    return;
                }
            }
        }

        // The guide checks above only filter taps; the build also needs BuildService to allow this
        // ID on this side right now.
        if (BuildService.Instance.CanBuildingNow(this.Fortification.ID, Direction))
        {
            // A non-Building type always refreshes the masks for its type on this side. A Building
            // does so only when that side already lists two or more fortifications.
            if (this.Fortification.Type != GameDef.FortificationType.Building)
            {
                // During the seaweed guide only the seaweed card is gated: before the click step
                // it is blocked, and at that step it advances the guide.
                if(GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.Seaweed && this.Fortification.Type == GameDef.FortificationType.Seaweed)
                {
                    if(GuideSys.Instance.Step == (int)GuideSys.Seaweed.ClickSeaweed)
                    {
                        Global.Instance.HintGuideText(false);
                        Global.Instance.HintGuideHand();
                        GuideSys.Instance.FinishOneStep();
                    }
                    else if (GuideSys.Instance.Step < (int)GuideSys.Seaweed.ClickSeaweed)
                    {
                        return;
                    }
                }
                Fight.Instance.RefreshFortificationMaskActive(this.Fortification.Type, Direction, true);

            }else if(Direction == Def.Direction.Left)
            {
                if (BuildService.Instance.LeftFortificationList.Count >= 2)
                {
                    Fight.Instance.RefreshFortificationMaskActive(this.Fortification.Type, Direction, true);
                }
            }
            else if (Direction == Def.Direction.Right)
            {
                if (BuildService.Instance.RightFortificationList.Count >= 2)
                {
                    Fight.Instance.RefreshFortificationMaskActive(this.Fortification.Type, Direction, true);
                }
            }
            // The list counts above are read before Build is called.
            BuildService.Instance.Build(this.Fortification.ID, Direction);
        }      
    }

    public void SetMaskActive(bool active)
    {
        Mask_.gameObject.SetActive(active);
        // Hiding the mask also resets its fill to full and replays the mask animation.
        if (!active)
        {
            SetMaskProcess(1);
            MaskAnimator_.Play(Def.AnimationName.MASK);
        }
    }

    public void SetMaskProcess(float process)
    {
        // Image fill runs from 0 to 1, so 1 covers the card fully and 0 shows none of the mask.
        Mask_.fillAmount = process;
    }
}
