/*
 * Runs the post-fight result screen. Awake caches the UI and 2D objects, hides those revealed
 * later and wires the buttons. Start reads the last fight's level and outcome from FightService
 * and branches to a win or lose presentation. A win pays the coin reward, records a first clear
 * and reveals its pieces on staggered delays. The Play button then advances after a win or replays
 * after a loss.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections;

public class EndSceneUI : MonoBehaviour
{
    private Text AllCoin_;
    private GameObject Coin_;
    private GameObject Win_;
    private GameObject Lose_;
    private Image Play_;
    private Sprite PlayNextSprite_;
    private Sprite TryAgainSprite_;

    /// <summary>
    /// Set when the first-clear unlock sound plays, so GameWin skips the regular win sound and the
    /// two do not overlap.
    /// </summary>
    private bool HasPlayLock = false;

    private int Level_;

    /// <summary>
    /// Delays in seconds, each counted from when GameWin or GameLose creates its Task: win
    /// animation at 0.4, flag at 0.5, firework at 0.6, coins at 0.9.
    /// </summary>
    private const float SHOW_FLAT_TIME = 0.5f;
    private const float SHOW_WIN_EFFECT = 0.4f;
    private const float SHOW_EFFECT = 0.6f;
    private const float SHOW_COIN = 0.9f;

    private GameObject WinFlag_;
    private GameObject LoseFlag_;
    private GameObject WinEffect_;

    /// <summary>
    /// Resolved in the field initializer, when the component is created, from the level
    /// FightService held then; it only feeds the coin text.
    /// </summary>
    private GameDef.LevelDefine LevelDefine_ = GlobalConfig.GetProtoLevelById(FightService.Instance.LastFightLevel);

    void Awake()
    {
        // Coin counter, flags, firework and unlock panel start hidden so they appear only when a
        // result branch reveals them.
        Coin_ = this.transform.Find("Canvas/Coin").gameObject;
        Coin_.SetActive(false);
        AllCoin_ = this.transform.Find("Canvas/Coin/AllCoin").GetComponent<Text>();
        Win_ = this.transform.Find("Canvas/Win").gameObject;
        Lose_ = this.transform.Find("Canvas/Lose").gameObject;
        Play_ = this.transform.Find("Canvas/Play/Image").GetComponent<Image>();
        PlayNextSprite_ = SpriteManager.Instance.GetSprite("icon_play");
        TryAgainSprite_ = SpriteManager.Instance.GetSprite("icon_again");

        WinFlag_ = this.transform.Find("2D/flag_win").gameObject;
        WinFlag_.SetActive(false);
        LoseFlag_ = this.transform.Find("2D/flag_lose").gameObject;
        LoseFlag_.SetActive(false);

        WinEffect_ = this.transform.Find("firework").gameObject;
        WinEffect_.SetActive(false);

        this.transform.Find("Canvas/UnLockInfo").gameObject.SetActive(false);

        AddBtnLisener();
    }

    void AddBtnLisener()
    {
        Utility.AddButtonListener(transform.Find("Canvas/Play"), OnTryAgainBtnClick);
        Utility.AddButtonListener(transform.Find("Canvas/Home"), OnHomeBtnClick);
    }
    void Start()
    {
        // Keeps the visible width at 12.8 world units on any aspect, since half-width = size ×
        // aspect = 6.4; for 1080×1920, aspect 0.5625 gives 640 / 0.5625 / 100 ≈ 11.38.
        Camera.main.orthographicSize = 640f / ((float)Screen.width / Screen.height) / 100f;

        // WaitForSeconds uses scaled time, so resetting the scale here keeps the reveal delays
        // from stalling if the fight left it at zero.
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02F;
        Level_ = FightService.Instance.LastFightLevel;

        ShowGameInfo();
    }

    void ShowGameInfo()
    {

        AudioControl.Instance.StopMusic();
        if (FightService.Instance.LastFightIsVictory)
        {

            TDGAMission.OnCompleted(FightService.Instance.LastFightLevel.ToString());
            GameWin();

        }
        else
        {
            TDGAMission.OnFailed(FightService.Instance.LastFightLevel.ToString(), "未通关");
            GameLose();
        }


    }
    void GameWin()
    {
        AllCoin_.text = LevelDefine_.CoinRewords.ToString();
        PlayerSys.Instance.ChangeGold(GlobalConfig.GetProtoLevelById(Level_).CoinRewords);
        TDGAVirtualCurrency.OnReward(GlobalConfig.GetProtoLevelById(Level_).CoinRewords, "过关奖励");

        UnLockInfoPanel ul = null;
        // Only a level above the stored maximum counts as a first clear, refunding energy, showing
        // the unlock panel and raising the maximum; e.g. max 4, cleared level 5 runs this and max
        // becomes 5.
        if (FightService.Instance.LastFightLevel > PlayerSys.Instance.GetMaxLevel())
        {
            PlayerSys.Instance.GiveBackEnergy();
            ul = new UnLockInfoPanel(this.transform.Find("Canvas/UnLockInfo"), Level_);
            ul.ShowUnLockInfoPanel();
            if (ul.HasLock_)
            {
                AudioControl.Instance.PlaySound(AudioControl.SounType.Unlock);
                HasPlayLock = true;
            }
            PlayerSys.Instance.SetMaxLevel(Level_);
        }
        if (!HasPlayLock)
        {
            AudioControl.Instance.PlaySound(AudioControl.SounType.Win);
        }

        Win_.SetActive(true);
        Lose_.SetActive(false);
        Play_.sprite = PlayNextSprite_;
        Play_.SetNativeSize();


        // Each reveal waits its own delay in a separate Task, so the timers run side by side
        // rather than one after another.
        new Task(RenderFlagTex(true, SHOW_FLAT_TIME), Task.Type.Local, true);
        new Task(RenderEffectTex(SHOW_EFFECT), Task.Type.Local, true);
        new Task(PlayWinEffect(), Task.Type.Local, true);
        new Task(ShowCoin(), Task.Type.Local, true);

    }

    void GameLose()
    {
        AudioControl.Instance.PlaySound(AudioControl.SounType.Lose);
        Play_.sprite = TryAgainSprite_;
        Play_.SetNativeSize();
        Win_.SetActive(false);
        Lose_.SetActive(true);
        Coin_.SetActive(false);
        new Task(RenderFlagTex(false, SHOW_FLAT_TIME), Task.Type.Local, true);
    }

    IEnumerator PlayWinEffect()
    {
        yield return new WaitForSeconds(SHOW_WIN_EFFECT);
        Win_.GetComponent<Animator>().Play(Def.AnimationName.WIN_EFFECT);
    }

    IEnumerator RenderFlagTex(bool isWin, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if (isWin)
        {
            WinFlag_.SetActive(true);
            LoseFlag_.SetActive(false);
        }
        else
        {
            WinFlag_.SetActive(false);
            LoseFlag_.SetActive(true);
        }

    }

    IEnumerator RenderEffectTex(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        WinEffect_.SetActive(true);
        WinEffect_.GetComponent<ParticleSystem>().Play();
    }

    IEnumerator ShowCoin()
    {
        yield return new WaitForSeconds(SHOW_COIN);
        Coin_.SetActive(true);
    }

    void OnTryAgainBtnClick()
    {
        // A win on the last level leaves no next level, so the click does nothing: with 10 levels,
        // winning level 10 returns here, while winning level 3 starts 4; a loss replays the same
        // level.
        if (FightService.Instance.LastFightLevel >= GlobalConfig.GetLevelCount() && FightService.Instance.LastFightIsVictory)
            return;
        if (FightService.Instance.LastFightIsVictory)
            FightService.Instance.LastFightLevel++;
        FightService.Instance.StartFightReady(FightService.Instance.LastFightLevel);
    }
    void OnHomeBtnClick()
    {
        SceneControl.ChangeScene(SceneControl.SceneStatus.Start);
    }
}
