/*
 * A usable item slot with two roles. Before a fight a tap opens the item's popup; during a fight a
 * tap spends one item and starts a three-second stopwatch cooldown. SetInfo hides slots locked
 * above the player's best level, and otherwise fills the count, icon and fight-status animation.
 * The cooldown runs as coroutines on Fight.Instance. CanUse_ blocks further use until the
 * stopwatch animation ends and Timer_ resets.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;


public class ItemElement
{
    public GameDef.ItemDefine Item;
    public int Number;
    public GameObject CurrentItem_;

    private Text NumText_;
    private Image Icon_;
    private GameObject StopWatch_;
    private Image Mask_;
    private GameObject Needle_;

    private float Timer_;
    private const float StopWatchAnimTime = 1.50f;

    /// <summary>
    /// Defaults to true and is only updated by SetInfo.
    /// </summary>
    public bool IsUnLock = true;
    private float AllTime = 3;
    private bool CanUse_ = true;
    public ItemElement(GameDef.ItemDefine item, GameObject itemGo)
    {
        Item = item;
        CurrentItem_ = itemGo;
        NumText_ = itemGo.transform.Find("Num/Text").GetComponent<Text>();
        Icon_ = itemGo.transform.Find("Icon").GetComponent<Image>();
        StopWatch_ = itemGo.transform.Find("StopWatch").gameObject;
        StopWatch_.SetActive(false);
        Mask_ = itemGo.transform.Find("StopWatch/Mask").GetComponent<Image>();
        Needle_ = itemGo.transform.Find("StopWatch/Needle").gameObject;
        Utility.AddButtonListener(itemGo.transform, OnClick);
    }

    /// <summary>
    /// 填充道具的具体数据
    /// </summary>
    public void SetInfo()
    {
        // The slot unlocks when LockLevel is at or below the highest level reached; for example,
        // LockLevel 3 with max level 3 unlocks it.
        if (Item.LockLevel <= PlayerSys.Instance.GetMaxLevel())
        {
            IsUnLock = true;
            Number = PlayerSys.Instance.GetItemNum(Item.ID);
            NumText_.text = Number.ToString();
            Icon_.sprite = SpriteManager.Instance.GetSprite(Item.Icon);
            if (FightService.Instance.FightStatus == FightService.Status.Ready)
            {
                CurrentItem_.GetComponent<Animator>().Play("Item_ani");
            }
            else if (FightService.Instance.FightStatus == FightService.Status.Fight)
            {
                CurrentItem_.GetComponent<Animator>().SetBool("Isplay", true);
            }
        }
        else
        {
            CurrentItem_.SetActive(false);
            IsUnLock = false;
        }
    }
    public void OnClick()
    {
        if (FightService.Instance.FightStatus == FightService.Status.Ready)
        {
            // The details guide blocks the tap entirely. The buy-item guide's click step advances
            // the guide and still opens the popup. The change-weapon guide blocks the popup.
            if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.FortificationDetails)
                return;
            else if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.BuyItem && GuideSys.Instance.Step == (int)GuideSys.BuyItem.Click)
            {
                Global.Instance.HintGuideHand();
                Global.Instance.HintGuideText(false);
                GuideSys.Instance.FinishOneStep();
            }
            if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.ChangeWeapon)
                return;
            Ready.Instance.PopupPanel_.InitItem(this.Item.ID);

            return;
        }
        else if(FightService.Instance.FightStatus == FightService.Status.Fight && Number > 0)
        {
            if(Time.timeScale == 0)
            {
                return;
            }
            if(CanUse_)
            {
                UseItem();
                // ItemElement is not a MonoBehaviour, so the coroutine is hosted on
                // Fight.Instance.
                Fight.Instance.StartCoroutine(CountDown());
            }
        }
        
    }

    private IEnumerator CountDown()
    {
        CanUse_ = false;
        StopWatch_.SetActive(true);
        // Fill and needle angle grow with elapsed time until within 0.01 s of AllTime; after 1.5 s
        // of 3, the mask is half filled and the needle is at -180 degrees.
        while ((AllTime - Timer_ ) > 0.01f)
        {
            float fill = Timer_ / AllTime;
            Mask_.fillAmount = fill;
            Needle_.transform.eulerAngles = new Vector3(0, 0, -360 * fill);
            Timer_ +=  Time.deltaTime;
            yield return null;
        }
        Fight.Instance.StartCoroutine(PlayStopWatch());
    }


    private IEnumerator PlayStopWatch()
    {
        StopWatch_.GetComponent<Animator>().Play(Def.AnimationName.STOP_WATCH);
        yield return new WaitForSeconds(StopWatchAnimTime);
        // Use is re-enabled only after the stopwatch animation time, and needle, fill and timer
        // are reset for the next cooldown.
        CanUse_ = true;
        StopWatch_.SetActive(false);
        Needle_.transform.eulerAngles = new Vector3(0, 0, 0);
        Mask_.fillAmount = 0;
        Timer_ = 0;
    }

    private void UseItem()
    {
        // The local count is decremented, then overwritten by UpdateItemNum from PlayerSys.
        Number--;
        PlayerSys.Instance.ChangeItemNum(Item.ID, -1);
        FightService.Instance.UseItem(Item.ID);
        UpdateItemNum();
    }

    public void UpdateItemNum()
    {
        Number = PlayerSys.Instance.GetItemNum(Item.ID);
        NumText_.text = Number.ToString();
    }

    public void CallAtFightSceneToInit(GameObject itemGo)
    {
        itemGo.GetComponent<Button>().onClick.AddListener(OnClick);

    }
}
