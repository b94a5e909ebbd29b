/*
 * Holds one placed building or trap: its config loaded by id, its HP, and its timers.
 * ConnectGameObject must follow the constructor. It flips left-side objects, hides the damaged
 * visual of a building, and for a trap plays the grow animation; after the born-animation delay
 * the trap's duration and attack timers start and it registers with FightService. Below half HP a
 * building switches to its damaged visual. ChangeHp at zero or below calls Dead, which spawns an
 * effect, destroys the object (a trap only after its dead animation) and removes the entry from
 * BuildService.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Fortification  {
    public GameObject FortificationGameobject; //建筑自己的gameobject
    public GameDef.FortificationDefine FortificationInfo; //建筑数据结构
    public Animator AnimatorInst; //建筑动画脚本
    public TrapDefine TrapDefineInst; //陷阱数据脚本
    public Def.Direction Dir; //建筑方向
    public int NowHP; //建筑当前血量

    public Timer DurationTimer; //建筑持续时间
    public Timer AttackTimer; //建筑伤害计时器

	/// <summary>
	/// HP starts full from the config; the GameObject is bound later through ConnectGameObject.
	/// </summary>
	public Fortification(int id, Def.Direction direction) {
        Dir = direction;
        FortificationInfo = GlobalConfig.GetProtoFortificationById(id);
        NowHP = FortificationInfo.HP;

        DurationTimer = new Timer();
        AttackTimer = new Timer();
    }
    /// <summary>
    /// 绑定的gameobject
    /// </summary>
    /// <param name="fortificationGameobject">Fortification gameobject.</param>
    public void ConnectGameObject(GameObject fortificationGameobject) {
        FortificationGameobject = fortificationGameobject;
        if (Dir == Def.Direction.Left) { //左边的要反转一下
            FortificationGameobject.transform.Rotate(Def.REVERSE);
        }

        if (FortificationInfo.Type == GameDef.FortificationType.Building) {
            // A building prefab must have children named box and box_bad; the damaged box starts
            // hidden.
            box_ = fortificationGameobject.transform.Find("box").gameObject;
            box_Bad_ = fortificationGameobject.transform.Find("box_bad").gameObject;
            box_Bad_.SetActive(false);
        }

        if (FortificationInfo.Type != GameDef.FortificationType.Building) { //如果不是建筑
            // A trap prefab needs a child named trap that has an Animator, plus a TrapDefine on
            // its root.
            AnimatorInst = fortificationGameobject.transform.Find("trap").GetComponent<Animator>();
            TrapDefineInst = fortificationGameobject.GetComponent<TrapDefine>();
        }

        if (FortificationInfo.Type != GameDef.FortificationType.Building) { //如果不是建筑
            TakeEffect(); //直接开始起作用
        }
    }

    /// <summary>
    /// 开始生效
    /// </summary>
    private void TakeEffect() {
        AnimatorInst.Play("grow");
        // This class is not a MonoBehaviour, so the coroutine runs on the Fight instance.
        Fight.Instance.StartCoroutine(AttackBegin());
    }

    IEnumerator AttackBegin() {
        // The timers start only after the grow animation has had time to play, so a trap does
        // nothing while it is growing.
        yield return new WaitForSeconds(TrapDefineInst.BornAnimationTime);
        DurationTimer.Startup(FortificationInfo.DurationTime);
        AttackTimer.Startup(FortificationInfo.AttackFrequency);

        FightService.Instance.TrapTakeEffect(this);
    }

    /// <summary>
    /// 改变Hp
    /// </summary>
    /// <param name="num">Number.</param>
    public void ChangeHp(int num) {
        if (IsDead()) {
            return;
        }
        NowHP += num;

        // Float division, e.g. HP 100 and NowHP 49 gives 0.49, which is below 0.5, so the damaged
        // box is shown. This runs on every hit below half HP.
        if ((FortificationInfo.Type == GameDef.FortificationType.Building) && ((float)NowHP / FortificationInfo.HP < 0.5f)) {
            box_.SetActive(false);
            box_Bad_.SetActive(true);
        }

        if (NowHP <= 0) {
            Dead();
        }
    }

    /// <summary>
    /// 死亡，回收资源
    /// </summary>
    public void Dead() {
        // Without a bound GameObject there is nothing to explode or destroy, so it logs an error
        // and returns.
        if (FortificationGameobject == null) {
            Debugger.LogError("还未连接GameObject---来自Fortification");
            return;
        }
        //播放爆炸效果
        GameObject destroyEffect = GameObjectPool.Instance.GetGameObject(
                     Resources.Load<GameObject>("Effects/" + FortificationInfo.DestroyEffectsName),
                                        FortificationGameobject.transform.position, Quaternion.identity);

        Fight.Instance.SetParent(destroyEffect, Fight.GameObjectType.Effect);

        if (FortificationInfo.Type == GameDef.FortificationType.Building) { //如果是建筑
            AudioControl.Instance.PlaySound(AudioControl.SounType.BoxDead);
            // A building is destroyed at once, while a trap waits for its dead animation in
            // TrapDead.
            GameObject.Destroy(FortificationGameobject);
            Fight.Instance.RefreshFortificationMaskActive(FortificationInfo.Type, Dir, false);

        }
        else { // 不是建筑
            Fight.Instance.StartCoroutine(TrapDead());
        }

        // The entry is removed from the build list at once, even while a trap's dead animation is
        // still playing.
        BuildService.Instance.RemoveBuildingFromList(this, Dir);
    }

    IEnumerator TrapDead() {
        AnimatorInst.Play("dead");
        Fight.Instance.RefreshFortificationMaskActive(FortificationInfo.Type, Dir, false);
        yield return new WaitForSeconds(TrapDefineInst.DeadAnimationTime);
        GameObject.Destroy(FortificationGameobject);
    }


    /// <summary>
    /// 判断是否存活
    /// </summary>
    /// <returns><c>true</c> if this instance is dead; otherwise, <c>false</c>.</returns>
    public bool IsDead() { //建筑不用管时间为0的情况
        // Also true once the object is gone, which happens after Dead. The HP > 0 check means a
        // config with HP 0 never dies from damage.
        if (FortificationGameobject == null || DurationTimer.TimeOver() || (FortificationInfo.HP > 0 && NowHP <= 0)) {
            return true;
        }
        return false;
    }


    /// <summary>
    /// 获取gameobject的x坐标
    /// </summary>
    /// <returns>The game object X.</returns>

    public float GetGameObjectX(){
        // Returns 0 when no GameObject is bound, which callers cannot tell apart from a real x of
        // 0.
        if (FortificationGameobject == null) {
            Debugger.LogError("还未连接GameObject---来自Fortification");
            return 0;
        }

        return FortificationGameobject.transform.position.x;
    }
    private GameObject box_;

    private GameObject box_Bad_;

}
