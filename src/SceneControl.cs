/*
 * Switches scenes by enum value. Before loading the End scene it marks the fight as ended and
 * empties the enemy, object and effect pools. If a guide step is active, it hides the guide hand
 * and text, clears the guide type and unpauses the game. It stops local tasks and then loads the
 * scene whose name is the enum value's text.
 */
using UnityEngine.SceneManagement;

public static class SceneControl {
    public enum SceneStatus
    { 
        Start,
        Fight,
        End
    }

    public static void ChangeScene(SceneStatus sceneStatus) {
        switch (sceneStatus)
        { 
            case SceneStatus.Start:
                break; 
            case SceneStatus.Fight:
                break;
            case SceneStatus.End:
                // Setting the fight status before the pools are cleared keeps fight logic from
                // acting on objects that are being released.
                FightService.Instance.FightStatus = FightService.Status.End;
                ObjectPool<Enemy>.Instance.closeObjectPool();
                GameObjectPool.Instance.ReleaseAll();
                EffectPool.Instance.ReleaseAll();
                break;
        }

        // Clears a guide step so the next scene does not start paused or with the guide still
        // showing.
        if (GuideSys.Instance.GuideTypeInst != GuideSys.GuideType.None) {
            switch (GuideSys.Instance.GuideTypeInst)
            { 
                case GuideSys.GuideType.MoveAndBuild:
                case GuideSys.GuideType.Fury:
                case GuideSys.GuideType.BuyItem:
                case GuideSys.GuideType.UseItem:
                case GuideSys.GuideType.PriorityAttack:
                case GuideSys.GuideType.ChangeWeapon:
                case GuideSys.GuideType.FortificationDetails:
                    Global.Instance.HintGuideHand();
                    Global.Instance.HintGuideText(false);
                    GuideSys.Instance.GuideTypeInst = GuideSys.GuideType.None;
                    Global.Instance.UnPauseGame();
                    break;
            }
        }

        TaskManager.StopAllLocalTasks();
        // ToString gives Start, Fight or End, so scenes with exactly these names must be in the
        // build.
        SceneManager.LoadScene(sceneStatus.ToString());
    }
}
