/*
 * One level button on the level-select map. SetInforMation hides it beyond the configured level
 * count and otherwise draws it as cleared, next to play, or locked, based on the player's highest
 * level reached. Tapping an unlocked level starts fight preparation unless the energy check stops
 * it. Tapping a locked level plays the mask animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelItem
{
    private int LevelId_;
    private Transform Trans_;
    private Text LevelText_;
    private GameObject Knife_;
    private GameObject Frame_;
    private Image Pic_;
    private GameObject Flower_;
    public bool HasUnLock = false;
    private Animator MaskAnimator_;
   
    public LevelItem(Transform trans)
    {
        Trans_ = trans;
        Utility.AddButtonListener(trans, OnClick);
        LevelText_ = trans.transform.Find("Level/Text").GetComponent<Text>();
        Knife_ = trans.Find("knife").gameObject;
        Frame_ = trans.Find("Frame").gameObject;
        Pic_ = trans.Find("Pic").gameObject.GetComponent<Image>();
        Flower_ = trans.Find("Flower").gameObject;  
        MaskAnimator_ = trans.Find("Mask").GetComponent<Animator>();
    }

    public void SetInforMation(int levelId)
    {
        LevelId_ = levelId;
        if(levelId <= GlobalConfig.GetLevelCount())
        {
            Trans_.gameObject.SetActive(true);
            LevelText_.text = levelId.ToString();
            // With max level 4, levels 1 to 4 show as cleared with a flower, level 5 is playable
            // with knife and frame, and level 6 on is locked.
            if (levelId <= PlayerSys.Instance.GetMaxLevel())
            {
                Knife_.SetActive(false);
                Frame_.SetActive(false);
                Flower_.SetActive(true);
                Pic_.sprite = SpriteManager.Instance.GetSprite("UnLock");
                Pic_.SetNativeSize();
                HasUnLock = true;
            }
            else if (levelId == PlayerSys.Instance.GetMaxLevel() + 1)
            {
                Knife_.SetActive(true);
                Frame_.SetActive(true);
                Flower_.SetActive(false);
                Pic_.sprite = SpriteManager.Instance.GetSprite("UnLock");
                Pic_.SetNativeSize();
                HasUnLock = true;
            }
            else
            {
                Knife_.SetActive(false);
                Frame_.SetActive(false);
                Flower_.SetActive(false);
                Pic_.sprite = SpriteManager.Instance.GetSprite("Lock");
                Pic_.SetNativeSize();
                HasUnLock = false;
            }
        }
        else
        {
            // IDs beyond the level count hide the button; HasUnLock and the visuals keep their
            // previous values.
            Trans_.gameObject.SetActive(false);
        }
   
    }

    private void OnClick()
    {
        if (HasUnLock)
        {
            // Energy is checked only once the details guide is complete, so before that a level
            // starts even with zero energy.
            if (PlayerSys.Instance.IscompleteGuide(GuideSys.GuideType.FortificationDetails) && PlayerSys.Instance.GetEnergy() <= 0)
            {
                Global.Instance.ShowNoEnergy();
                return;
            }

            FightService.Instance.StartFightReady(LevelId_);
        }
        else
        {
            MaskAnimator_.Play(Def.AnimationName.MASK);
        }
        Debug.Log("当前关卡:" + LevelId_);
    }

}
