/*
 * Controls one pooled enemy in a two-sided battle. SetInformation binds it to a scene object and
 * an HP bar, resets its stats, buffs and effects, registers it with FightService and attaches an
 * EnemyStateMachine that is given this enemy as owner. Move, Attack and BuffEffect each do one
 * step of work: moving the object toward x = 0, firing bullets or melee strikes on a timer, and
 * refreshing debuffs. Damage comes in through ChangeHp, and Dead clears buffs, drops gold,
 * unregisters the enemy and starts a coroutine that returns both the Enemy and its GameObject to
 * their pools. Enemy is not a MonoBehaviour, so its coroutines are started on Fight.Instance or
 * wrapped in a Task.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameDef;
using UnityEngine.UI;

/// <summary>
/// 敌人
/// </summary>
public class Enemy : IFighter
{
    enum SoundType
    {
        Attack,              //攻击音效
        Dead,                //死亡音效
    }

    #region 变量

    /// <summary>
    /// Chooses the side the enemy comes from, which picks the bullet target, the blood text prefab,
    /// the death position and the push-back direction.
    /// </summary>
    public Def.Direction Dir;        //人物的方向
    
    public  bool IsChoice;          //是否被选中
   
    public GameObject EnemyGameobject;  //敌人的游戏物体

    public GameDef.EnemyDefine EnemyInfo;//敌人的其他基本信息

    public EnemyModelDefine modelDefine_;

    public EnemyStateMachine EnemyStateMachine;

    /// <summary>
    /// Working copy of the health, started from EnemyInfo.HP, so damage never changes the shared
    /// definition.
    /// </summary>
    public float NowHP;                 //敌人当前血量

    private GameObject HpGameObject_;  //血量条

    private Slider HPSlider;           //血条

    /// <summary>
    /// Unit vector pointing horizontally from the spawn position toward x = 0, set once in
    /// SetInformation and used by Move every frame.
    /// </summary>
    private Vector3 Dir_;               //移动的方向

    //下面的血量血条全是为了防止某些技能改变血量时，修改了Enemy中的基本信息
    public float NowMoveSpeed;          //当前速度

    /// <summary>
    /// Paces Attack, started with EnemyInfo.AttackFrequency; an attack happens only on frames where
    /// ToNextTime returns true.
    /// </summary>
    private Timer AttackTimer;          //攻击计时

    /// <summary>
    /// Only reset to 0 by ReSetInformation in this class.
    /// </summary>
    public int FortificationEffectMark; //防御设施效果对应的标记
    
    /// <summary>
    /// Buffs taken from ObjectPool&lt;Buff&gt;; each must be released back to that pool when
    /// removed or when the enemy dies.
    /// </summary>
    private List<Buff> Buffs = new List<Buff>(); //buff列表

    /// <summary>
    /// Record of applied skill IDs, tested with Utility.CompareBinary and updated with AddBinary
    /// and DeleteBinary, so a skill already recorded is not applied a second time.
    /// </summary>
    private int BuffMark;                        //Buff标记

    /// <summary>
    /// Holds one pooled debuff effect object per skill type; a second skill of the same type reuses
    /// the existing entry instead of spawning another.
    /// </summary>
    private Dictionary<GameDef.SkillType, GameObject> Effects = new Dictionary<GameDef.SkillType, GameObject>();    //buff的特效列表

    #endregion

    #region 常量

    /// <summary>
    /// Shared multiplier applied to every enemy's movement in Move; at 1.0 the speed is used as it
    /// is.
    /// </summary>
    public const float MoveCoefficient = 1.0f;      //移动速率统一控制系数

    /// <summary>
    /// Each spawn picks a random scale in [MinScale, MaxScale) for x and y, so enemies of the same
    /// kind differ in size.
    /// </summary>
    private const float MinScale = 0.85f;     //敌人模型缩放的最小系数
    private const float MaxScale = 1.0f;     //敌人模型缩放的最大系数
    /// <summary>
    /// On death the object is moved to x = -20 or +20 depending on Dir before it is pooled.
    /// </summary>
    private const float XWhenDead = 20.0f;  //敌人死亡时的位置点的X坐标
    private const float TimeWhenDead = 1.0f;  //敌人死亡时暂停的时间

    /// <summary>
    /// Vertical offset subtracted from the camera's y when the guide hand is placed on an air
    /// enemy.
    /// </summary>
    private const float AirEnemyExcursion = 0.55f; //飞机类敌人偏离相机中心点的距离
    /// <summary>
    /// Melee push-back stops once the enemy passes x = -3.6 (left side) or x = +3.6 (right side).
    /// </summary>
    private const float BeatBackX = 3.6f; //左侧敌人攻击向后推退到

    private static GameObject LeftBloodPref_;
    private static GameObject RightBloodPref_;

    #endregion

    /// <summary>
    /// Loads both blood text prefabs once, before the first Enemy is used, so ChangeHp never loads
    /// them per hit.
    /// </summary>
    static Enemy()
    {
        RightBloodPref_ = Resources.Load<GameObject>("Enemy/RightBloodText");
        LeftBloodPref_ = Resources.Load<GameObject>("Enemy/LeftBloodText");
    }

    #region 1.构造函数

    //添加怪物的所有特性
    public void SetInformation(GameDef.EnemyDefine enemyInfo, Def.Direction direction, GameObject enemyGameobject,GameObject hpGameObject)
    {
        // Must be assigned before ReSetGameObject, which positions this HP bar at the model's
        // HPPoint.
        HpGameObject_ = hpGameObject;
        // Stats are reset first because ReSetGameObject reads Dir to decide whether to mirror the
        // model.
        ReSetInformation(enemyInfo, direction);
        ReSetGameObject(enemyGameobject,hpGameObject.transform.Find("HP").GetComponent<Slider>()); 
        // Points from the enemy to (0, y, z), so only x differs. Example: an enemy at x = 10 gets
        // (-10, 0, 0), normalized to (-1, 0, 0). At exactly x = 0 Unity's Normalize yields a zero
        // vector and the enemy does not move.
        Dir_ = new Vector3(0, EnemyGameobject.transform.position.y, EnemyGameobject.transform.position.z) - EnemyGameobject.transform.position;
        Dir_.Normalize();
        // A new Timer is created on each reuse, so a pooled enemy does not keep the previous
        // enemy's attack timing.
        AttackTimer = new Timer();
        AttackTimer.Startup(EnemyInfo.AttackFrequency);
        // Registration happens last, after the object, HP bar and state machine are ready.
        FightService.Instance.AddEnemy(this);
    }

    /// <summary>
    /// Clears all per-life state because Enemy instances come from ObjectPool&lt;Enemy&gt; and are
    /// reused.
    /// </summary>
    private void ReSetInformation(GameDef.EnemyDefine enemyInfo, Def.Direction direction)
    {
        EnemyInfo = enemyInfo;
        Dir = direction;
        NowHP = enemyInfo.HP;
        NowMoveSpeed = enemyInfo.MoveSpeed;
        FortificationEffectMark = 0;
        BuffMark = 0;
        // Buffs and effects are only cleared here, not released to their pools; Dead and
        // RemoveBuff do the releasing.
        Buffs.Clear();
        Effects.Clear();
    }

    private void ReSetGameObject(GameObject enemyGameobject,Slider hp)
    {
        // A full bar at spawn; it stays hidden until the first damage in ChangeHp shows it.
        hp.value = 1f;
        EnemyGameobject = enemyGameobject;
        // Resetting to one first stops the random scale from compounding across pooled reuses.
        EnemyGameobject.transform.localScale = Vector3.one;
        float scaleX = UnityEngine.Random.Range(MinScale, MaxScale);
        EnemyGameobject.transform.localScale = new Vector3(EnemyGameobject.transform.localScale.x * scaleX,
            EnemyGameobject.transform.localScale.y * scaleX, EnemyGameobject.transform.localScale.z);
        if (Dir == Def.Direction.Right)
        {
            // Right-side enemies are rotated by Def.REVERSE and get z scale -1 so that they face
            // the other way.
            EnemyGameobject.transform.Rotate(Def.REVERSE);
            EnemyGameobject.transform.localScale = new Vector3(EnemyGameobject.transform.localScale.x,
                EnemyGameobject.transform.localScale.y, -1f);
        }
        modelDefine_ = enemyGameobject.GetComponent<EnemyModelDefine>();
        HPSlider = hp;
        // The HP bar is placed at HPPoint now and is re-placed every Move and Attack, because it
        // is a separate object that does not follow the model.
        HpGameObject_.transform.position = modelDefine_.HPPoint.transform.position;
        HPSlider.gameObject.SetActive(false);
        // A pooled GameObject may already carry a state machine from an earlier life, so it is
        // reused rather than added twice.
        if (enemyGameobject.GetComponent<EnemyStateMachine>())
        {
            EnemyStateMachine = enemyGameobject.GetComponent<EnemyStateMachine>();
        }
        else
        {
            EnemyStateMachine = enemyGameobject.AddComponent<EnemyStateMachine>();
        }
        // Rebinding the owner keeps a reused state machine from acting on the previous Enemy.
        EnemyStateMachine.SetOwner(this);
    }
    #endregion

    #region 2.动作播放
    /// <summary>
    /// 播放移动动画
    /// </summary>
    public void PlayMoveAnimation()
    {
        modelDefine_.Animatior.Play(Def.AnimationName.MOVE);
    }

    /// <summary>
    ///播放待机动画
    /// </summary>
    public void PlayIdelAnimation()
    {
        modelDefine_.Animatior.Play(Def.AnimationName.STANDARD);
    }

    /// <summary>
    /// 播放攻击动画
    /// </summary>
    public void PlayStrikeAnimation()
    {
        modelDefine_.Animatior.Play(Def.AnimationName.ATTACK);
    }

    /// <summary>
    /// 播放死亡动画
    /// </summary>
    public void PlayDeadAnimation()
    {
        modelDefine_.Animatior.Play(Def.AnimationName.DEAD);
    }

    /// <summary>
    /// 播放被击中动画
    /// </summary>
    private void PlayHitAnimation()
    {
        modelDefine_.Animatior.Play(Def.AnimationName.HIT);
    }
    #endregion

    #region 3.敌人行为（移动、攻击、减速）
    public void Move()
    {
        if (EnemyGameobject == null || EnemyGameobject.activeSelf == false)
        {
            global::Debugger.LogError("还未连接GameObject---来自Enemy");
            return;
        }
        // Frame-rate independent step: speed × MoveCoefficient × deltaTime along Dir_. Example:
        // speed 2 at 60 fps moves about 0.033 units per frame.
        EnemyGameobject.transform.position += Dir_ * NowMoveSpeed * MoveCoefficient * Time.deltaTime;

        HpGameObject_.transform.position = modelDefine_.HPPoint.transform.position;


        #region 引导

        // Tutorial step for air enemies: a guide hand points at the screen side the player group
        // must turn to, and the step finishes once the group faces this enemy's side.
        if (this.EnemyInfo.EnemyType == GameDef.EnemyType.AirForce
            && GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.PriorityAttack
            && GuideSys.Instance.Step == (int)GuideSys.PriorityAttack.ChangeRoleToward)
        {
            if (this.Dir == Def.Direction.Left)
            {
                if (FightService.Instance.Rolegroup.NowToward == PlayerGroup.Towards.Right)
                {
                    // Left quarter of the screen, vertically centred, which marks the left side
                    // for the turn.
                    Global.Instance.ShowGuideHand(new Vector3(Screen.width/4f,Screen.height/2f,0f), false, false);
                }
                else
                {
                    Global.Instance.HintGuideHand();
                    GuideSys.Instance.FinishOneStep();
                }

            }
            if (this.Dir == Def.Direction.Right)
            {
                if (FightService.Instance.Rolegroup.NowToward == PlayerGroup.Towards.Left)
                {
                    Global.Instance.ShowGuideHand(new Vector3(3*Screen.width/4f, Screen.height / 2f, 0f), false, false);
                }
                else
                {
                    Global.Instance.HintGuideHand();
                    GuideSys.Instance.FinishOneStep();
                }
            }
        }

        // A later tutorial step keeps a hand and a text hint on the air enemy while it is on
        // screen.
        if (this.EnemyInfo.EnemyType == GameDef.EnemyType.AirForce
            && GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.PriorityAttack
            && GuideSys.Instance.Step == (int)GuideSys.PriorityAttack.PointEnemy)
        {
            Vector3 unitScreenPosition = this.EnemyGameobject.transform.position;
            //判断在屏幕中间 则出现手指和文字
            if (Mathf.Abs(unitScreenPosition.x - Camera.main.transform.position.x) < Camera.main.orthographicSize * Screen.width/ Screen.height)
            {
                // The enemy's offset from a point AirEnemyExcursion below the camera centre,
                // scaled by 100, is passed as the hand position.
                Global.Instance.ShowGuideHand((EnemyGameobject.transform.position - new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y - AirEnemyExcursion, 0f))*100f, false, true);
                Global.Instance.ShowGuideText(9, Global.TextDir.MidTop, false);
            }
           
        }

        // The incoming-enemy warning for a side is hidden as soon as one enemy from that side
        // comes into view.
        if (Dir == Def.Direction.Left && Fight.Instance.LeftEnemyComming_.activeSelf)
        {
            Vector3 unitScreenPosition = this.EnemyGameobject.transform.position;
            //判断在屏幕中间 则提醒甲蛮
            if (Mathf.Abs(unitScreenPosition.x - Camera.main.transform.position.x) < Camera.main.orthographicSize * Screen.width / Screen.height)
            {
                Fight.Instance.LeftEnemyComming_.SetActive(false);
            }
        }
        else if (Dir == Def.Direction.Right && Fight.Instance.RightEnemyComming_.activeSelf)
        {
            Vector3 unitScreenPosition = this.EnemyGameobject.transform.position;
            //判断在屏幕中间 则提醒甲蛮
            if (Mathf.Abs(unitScreenPosition.x - Camera.main.transform.position.x) < Camera.main.orthographicSize * Screen.width / Screen.height)
            {
                Fight.Instance.RightEnemyComming_.SetActive(false);
            }
        }
        #endregion
    }

    /// <summary>
    /// 减速
    /// </summary>
    /// <param name="slowCoefficient">减速系数</param>
    public void MoveSlow(float slowCoefficient)
    {
        // Multiplicative, so stacked slows combine. Example: 0.5 then 0.8 gives 0.4 of the base
        // speed.
        NowMoveSpeed *= slowCoefficient;
    }

    /// <summary>
    /// 加速
    /// </summary>
    /// <param name="quickCoefficient">加速系数</param>
    public void MoveQuick(float quickCoefficient)
    {
        // MoveQuick undoes MoveSlow by dividing by the same factor. A zero factor is skipped to
        // avoid dividing by zero, and such a slow cannot be undone here.
        if (quickCoefficient != 0)
        {
            NowMoveSpeed /= quickCoefficient;
        }
    }

    /// <summary>
    /// 敌人的攻击行为
    /// </summary>
    public void Attack()
    {
        // The HP bar also follows the model while the enemy is attacking and not calling Move.
        HpGameObject_.transform.position = modelDefine_.HPPoint.transform.position;

        if (AttackTimer.ToNextTime())
        {
            //子弹攻击
            if (modelDefine_.Bullet != null)
            {
                if (Dir == Def.Direction.Left)
                {
                    // A left-side enemy always targets the group's left role, and a right-side
                    // enemy the right role.
                    Fight.Instance.StartCoroutine(AddBullet(FightService.Instance.Rolegroup.LeftRole));
                }
                else
                {
                    Fight.Instance.StartCoroutine(AddBullet(FightService.Instance.Rolegroup.RightRole));
                }
            }
            //近战攻击
            else if (modelDefine_.Bullet == null)
            {
                PlayStrikeAnimation();
                // Melee damage is handed to BuildService with this enemy as the attacker; the
                // strike animation plays at once.
                BuildService.Instance.BeStriken(this);
            }
            //播放攻击音效
            AudioControl.Instance.PlaySound(modelDefine_.AttackAudio);

            //对人物的攻击特效
            if (modelDefine_.AttackEffect != null)
            {
                Fight.Instance.StartCoroutine(ShowEffect());
            }
        }
    }

    //播放攻击特效
    IEnumerator ShowEffect()
    {
        yield return new WaitForSeconds(modelDefine_.AttackEffectDelay);
        GameObject attackEffectGameobject = GameObjectPool.Instance.GetGameObject(modelDefine_.AttackEffect, modelDefine_.AttackPoint.transform.position, Quaternion.identity);
        switch (Dir)
        {
            case Def.Direction.Left:
                attackEffectGameobject.transform.eulerAngles = Def.REVERSE;
                break;
            case Def.Direction.Right:
                attackEffectGameobject.transform.eulerAngles = Vector2.zero;
                break;
        }
        Fight.Instance.SetParent(attackEffectGameobject, Fight.GameObjectType.Effect);
        // With Follow set, the effect tracks AttackPoint each frame until the pool deactivates it;
        // without it, the coroutine ends after one placement.
        while ((modelDefine_.Follow == true) && attackEffectGameobject.activeSelf == true)
        {
            attackEffectGameobject.transform.position = modelDefine_.AttackPoint.transform.position;
            yield return null;
        }
    }

    /// <summary>
    /// 添加子弹
    /// </summary>
    /// <param name="target">攻击目标</param>
    private IEnumerator AddBullet(Role target)
    {
        PlayStrikeAnimation();
        yield return new WaitForSeconds(modelDefine_.AttackBulletDelay);

        Vector2 StartPosition = modelDefine_.AttackPoint.transform.position;
        Vector2 EndPosition = target.GetHitPoint().transform.position;
        GameObject BulletObject = GameObjectPool.Instance.GetGameObject(modelDefine_.Bullet, StartPosition, modelDefine_.Bullet.transform.rotation);
        // The collider sits on a child named "Bullet"; pooled bullets may already have the
        // component, so it is added only when missing.
        GameObject bulletCollider = BulletObject.transform.Find("Bullet").gameObject;

        Bullet bullet = null;
        if (!bulletCollider.GetComponent<Bullet>())
        {
            bullet = bulletCollider.AddComponent<Bullet>();
        }
        else
        {
            bullet = bulletCollider.GetComponent<Bullet>();
        }

        bullet.SetInformation(BulletObject, this, EndPosition);
    }

    /// <summary>
    /// 获取距离(目标到离自己最近的点)
    /// </summary>
    /// <param name="direction">目标方向</param>
    /// <returns>距离值</returns>
    public float GetDistance(Def.Direction direction)
    {
        if (this.IsDead() == false)
        {
            if (direction == Def.Direction.Left)
                return Mathf.Abs(EnemyGameobject.transform.position.x - -0.75f);
            else
                return Mathf.Abs(EnemyGameobject.transform.position.x - 0.75f);
        }
        else
        {
            return float.MaxValue;
        }
    }
    #endregion
    #region 4.Buff操作

    /// <summary>
    /// 1.添加Buff
    /// </summary>
    /// <param name="weapon">武器</param>
    public void AddBuff(Weapon weapon)
    {
        // Skill ID 0 marks a weapon without a skill, so no buff is applied.
        if (weapon.WeaponInfo.SkillID == 0)
        {
            return;
        }
        if (Utility.CompareBinary(BuffMark, weapon.WeaponInfo.SkillID) == false)
        {
            GameDef.SkillDefine skillDefine = GlobalConfig.GetProtoSkillById(weapon.WeaponInfo.SkillID);

            // The debuff visual is spawned only when the weapon has one and no effect of this
            // skill type is already attached.
            if (weapon.modelDefine_.DebuffEffect != null && !Effects.ContainsKey(skillDefine.skillType))
            {
                GameObject effectGameObject = GameObjectPool.Instance.GetGameObject(weapon.modelDefine_.DebuffEffect, EnemyGameobject.transform.position, Quaternion.identity);
                Fight.Instance.SetParent(effectGameObject, Fight.GameObjectType.Effect);
                Effects.Add(skillDefine.skillType, effectGameObject);
            }
            Buff addBuff = ObjectPool<Buff>.Instance.getObject();
            // The buff is given this enemy and the skill definition.
            addBuff.SetInforMation(this,skillDefine);
            BuffMark = Utility.AddBinary(BuffMark, weapon.WeaponInfo.SkillID);
            Buffs.Add(addBuff);
        }
    }

    /// <summary>
    /// 刷新Buff(扣血，减速，特效位置转移)
    /// </summary>
    public void BuffEffect()
    {
        // Each buff applies its effect per call.
        for (int i = 0; i < Buffs.Count; i++)
        {
            Buffs[i].RefreshBuff();
        }
        // Only Dot, ReduceSpeed and GiveMoney effects are moved to DebuffPoint, keeping them on
        // the model as it moves.
        if (Effects.ContainsKey(GameDef.SkillType.Dot))
        {
            Effects[GameDef.SkillType.Dot].transform.position = modelDefine_.DebuffPoint.transform.position;
        }
        if (Effects.ContainsKey(GameDef.SkillType.ReduceSpeed))
        {
            Effects[GameDef.SkillType.ReduceSpeed].transform.position = modelDefine_.DebuffPoint.transform.position;
        }
        if (Effects.ContainsKey(GameDef.SkillType.GiveMoney))
        {
            Effects[GameDef.SkillType.GiveMoney].transform.position = modelDefine_.DebuffPoint.transform.position;
        }
    }

    /// <summary>
    /// 移除Buff
    /// </summary>
    public void RemoveBuff(int buffId)
    {
        //存在该技能
        if (Utility.CompareBinary(BuffMark, buffId))
        {
            //从buff列表中移除该技能并且还原其功效
            for (int i = 0; i < Buffs.Count; i++)
            {
                // Matching buffs go back to ObjectPool<Buff> before they leave the list.
                if (Buffs[i].Skill_.ID ==buffId)
                {
                    ObjectPool<Buff>.Instance.ReleseObject(Buffs[i]);
                    Buffs.Remove(Buffs[i]);
                }
            }
            GameDef.SkillDefine skill = GlobalConfig.GetProtoSkillById(buffId);
            //并且移除所挂载的Effect子物体到池中
            if (Effects.ContainsKey(skill.skillType))
            {
                GameObjectPool.Instance.ReleaseGameObject(Effects[skill.skillType]);
                Effects.Remove(skill.skillType);
            }
            // Clearing the record allows the same skill to be applied again later.
            BuffMark = Utility.DeleteBinary(BuffMark, buffId);
        }
    }
    #endregion
    #region 5.敌人信息(死亡相关、攻击相关、属性相关)
    /// <summary>
    /// 死亡
    /// </summary>
    public void Dead()
    {
        // Same guard as Move: an enemy without an active object has already been pooled or never
        // bound.
        if (EnemyGameobject == null || EnemyGameobject.activeSelf == false)
        {
            global::Debugger.LogError("还未连接GameObject---来自Enemy");
            return;
        }
        //播放死亡音效
        AudioControl.Instance.PlaySound(modelDefine_.DeadAudio);

        //消除目标身上所有的buff事件，buff特效，
        for (int i = 0; i < Buffs.Count; i++)
        {
            // Each buff undoes its effect, and only afterwards are the buffs released to the pool
            // below.
            Buffs[i].RemoveBuff();
        }
        // Only the dictionary is cleared here; the effect objects themselves are not released in
        // this method.
        Effects.Clear();
        #region 金币
        // Gold spawns at the hit point and flies off carrying EnemyInfo.GetResourceNum as its
        // amount.
        Gold gold = ObjectPool<Gold>.Instance.getObject();
        var goldRes = Resources.Load<GameObject>("Effects/Gold");
        var goldObj = GameObjectPool.Instance.GetGameObject(goldRes, modelDefine_.HitPoint.transform.position, goldRes.transform.rotation);
        Fight.Instance.SetParent(goldObj, Fight.GameObjectType.Effect);
        gold.SetInformation(goldObj);
        gold.Fly(modelDefine_.HitPoint.transform.position, this.EnemyInfo.GetResourceNum);
        #endregion
        // The death coroutine runs over several frames while the rest of this method finishes in
        // the same frame.
        Fight.Instance.StartCoroutine(DeadAnimation());

        //buff回收
        for (int i = 0; i < Buffs.Count; i++)
        {
            ObjectPool<Buff>.Instance.ReleseObject(Buffs[i]);
        }
        //移出敌人队列
        FightService.Instance.RemoveEnemy(this);
        GameObjectPool.Instance.ReleaseGameObject(HpGameObject_);

        // Killing the pointed-at air enemy hides the hint hand and text and ends the tutorial with
        // GuideType.None.
        if (GuideSys.Instance.GuideTypeInst == GuideSys.GuideType.PriorityAttack && GuideSys.Instance.Step == (int)GuideSys.PriorityAttack.PointEnemy)
        {
            Global.Instance.HintGuideHand();
            Global.Instance.HintGuideText(false);

            GuideSys.Instance.BeginGuide(GuideSys.GuideType.None);
        }
    }

    /// <summary>
    /// Plays the death animation, moves the body off-screen, waits TimeWhenDead, then returns the
    /// Enemy and its object to their pools. Clearing EnemyGameobject afterwards makes IsDead return
    /// true on any later check.
    /// </summary>
    private IEnumerator DeadAnimation()
    {
        PlayDeadAnimation();
        yield return new WaitForSeconds(modelDefine_.DeadAnimationTime);
        if (Dir == Def.Direction.Left)
            EnemyGameobject.transform.position = new Vector3(-XWhenDead, 0f, EnemyGameobject.transform.position.z);
        else
        {
                EnemyGameobject.transform.position = new Vector3(XWhenDead, 0f, EnemyGameobject.transform.position.z);
        }

        yield return new WaitForSeconds(TimeWhenDead);
        ObjectPool<Enemy>.Instance.ReleseObject(this);
        GameObjectPool.Instance.ReleaseGameObject(EnemyGameobject);
        EnemyGameobject = null;
        HPSlider = null;
    }

    /// <summary>
    /// 近战攻击后退
    /// </summary>
    public void BeatBack(GameObject fortificationGameObject, Def.Direction direction)
    {
        //自己已死亡
        if (IsDead())
            return;
        //寻找对应的防御设施
        Fortification fortification = null;
        if (direction == Def.Direction.Left)
        {
            // Each dictionary entry holds a list of fortifications; every list is scanned, and the
            // last match found is the one used.
            foreach (var item in BuildService.Instance.LeftDefenceList)
            {
                for (int i = 0; i < item.Value.Count; i++)
                {
                    if (item.Value[i].FortificationGameobject == fortificationGameObject)
                    {
                        fortification = item.Value[i];
                    }
                }
            }
        }
        else
        {
            foreach (var item in BuildService.Instance.RightDefenceList)
            {
                for (int i = 0; i < item.Value.Count; i++)
                {
                    if (item.Value[i].FortificationGameobject == fortificationGameObject)
                    {
                        fortification = item.Value[i];
                    }
                }
            }
        }

        if (fortification != null)
        {
            //造成伤害
            fortification.ChangeHp(-EnemyInfo.AttackPower);
            global::Debugger.Log("血量:" + fortification.NowHP);

            //后退
            Fight.Instance.StartCoroutine(BeatBackCoroutine());
        }
    }

    /// <summary>
    /// 后退
    /// </summary>
    /// <returns></returns>
    IEnumerator BeatBackCoroutine()
    {
        // Moves toward the enemy's own side: -1 in x for left, +1 for right.
        Vector3 dir = new Vector3((Dir != Def.Direction.Left) ? 1 : -1, 0f, 0f);
        Vector3 endPosition = new Vector3((Dir != Def.Direction.Left) ? BeatBackX : -BeatBackX, EnemyGameobject.transform.position.y, EnemyGameobject.transform.position.z);

        Transform dustEffect = EffectPool.Instance.GetGameObject(Resources.Load<GameObject>("Effects/dust"), EnemyGameobject.transform.position).transform;
        Fight.Instance.SetParent(dustEffect.gameObject, Fight.GameObjectType.Effect);

        // Fixed 0.14 units per frame, not scaled by deltaTime. Example: a left enemy at x = -1.0
        // needs ceil(2.6 / 0.14) = 19 frames to pass -3.6. An enemy already past the end point
        // stops on the first check.
        while (true)
        {
            if (Dir == Def.Direction.Left)
            {
                if (EnemyGameobject.transform.position.x <= endPosition.x)
                    break;
            }
            if (Dir == Def.Direction.Right)
            {
                if (EnemyGameobject.transform.position.x >= endPosition.x)
                    break;
            }
            EnemyGameobject.transform.position += dir * 0.14f;
            // The dust effect is dragged along with the enemy.
            dustEffect.position = EnemyGameobject.transform.position;
            yield return null;
        }
    }

    /// <summary>
    /// 判断是否死亡
    /// </summary>
    /// <returns></returns>
    public bool IsDead()
    {
        // Any one of the four conditions counts as dead: no bound object, an inactive object, no
        // health left, or the state machine in DeathState.
        if (EnemyGameobject == null || EnemyGameobject.activeSelf == false || NowHP <= 0 || EnemyStateMachine.CurrentState == DeathState.Instance)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 返回攻击点
    /// </summary>
    /// <returns></returns>
    public GameObject GetAttackPoint()
    {
        return modelDefine_.AttackPoint;
    }

    /// <summary>
    /// 返回受击点
    /// </summary>
    /// <returns></returns>
    public GameObject GetHitPoint()
    {
        return modelDefine_.HitPoint;
    }
    /// <summary>
    /// 返回被攻击特效
    /// </summary>
    /// <returns></returns>
    public GameObject GetHitEffect()
    {
        return modelDefine_.HitEffect;
    }

    /// <summary>
    /// 返回攻击力
    /// </summary>
    /// <returns></returns>
    public int GetAttackPower()
    {
        return EnemyInfo.AttackPower;
    }

    /// <summary>
    /// 返回当前血量
    /// </summary>
    /// <returns></returns>
    public float GetNowHp()
    {
        return NowHP;
    }

    /// <summary>
    /// 受击特效
    /// </summary>
    public void ShowHitEffect()
    {
        // Spawned at DebuffPoint and kept there each frame by HitEffectFollow, which ends when the
        // pool deactivates the effect.
        if (modelDefine_.HitEffect != null)
        {
            GameObject gameObject = GameObjectPool.Instance.GetGameObject(modelDefine_.HitEffect,modelDefine_.DebuffPoint.transform.position,modelDefine_.HitEffect.transform.rotation);
            Fight.Instance.SetParent(gameObject, Fight.GameObjectType.Effect);
            new Task(HitEffectFollow(gameObject), Task.Type.Local, true);
        }
    }

    IEnumerator HitEffectFollow(GameObject hitEffectGameobject)
    {
        while (hitEffectGameobject.activeSelf)
        {
            hitEffectGameobject.transform.position = modelDefine_.DebuffPoint.transform.position;
            yield return null;
        }
    }

    /// <summary>
    /// 改变血量
    /// </summary>
    /// <param name="num">血量改变值</param>
    public void ChangeHp(float num)
    {
        // Damage and healing are ignored once dead, so a second hit cannot re-trigger the hit
        // animation.
        if (IsDead() == false)
        {
            NowHP += num;
            // Slider shows the fraction of full health. Example: HP 200, NowHP 150, num -30 gives
            // NowHP 120 and a slider value of 0.6.
            HPSlider.value = NowHP / EnemyInfo.HP;
            // Only damage shows blood text, reveals the bar and plays the hit animation; healing
            // just updates the value.
            if (num < 0)
            {
                GameObject hpBloodText = null;
                if (Dir == Def.Direction.Right)
                {
                    hpBloodText = GameObjectPool.Instance.GetGameObject(RightBloodPref_, HpGameObject_.transform.position,RightBloodPref_.transform.rotation);
                }
                else
                {
                    hpBloodText = GameObjectPool.Instance.GetGameObject(LeftBloodPref_, HpGameObject_.transform.position, LeftBloodPref_.transform.rotation);
                }
                // The shown amount is positive, so -30 is displayed as 30.
                SetBloodText(hpBloodText, -num);
                HPSlider.gameObject.SetActive(true);
                PlayHitAnimation();
            }
        }
    }

    /// <summary>
    /// 伤血显示
    /// </summary>
    /// <param name="hpBloodText"></param>
    /// <param name="num"></param>
    private void SetBloodText(GameObject hpBloodText, float num)
    {
        // Parented beside the HP bar and given its parent's scale, so the text matches the bar's
        // size.
        Utility.AddChild(HpGameObject_.transform.parent.gameObject, hpBloodText, true);
        hpBloodText.transform.position = modelDefine_.HPPoint.transform.position;
        hpBloodText.transform.localScale = hpBloodText.transform.parent.localScale;
        // The number is jittered by ±10% and truncated. Example: a real hit of 50 shows a value
        // from 45 to 55, such as 52.7 shown as "52".
        float showNum = UnityEngine.Random.Range(num * 0.9f, num * 1.1f);
        var txt =hpBloodText.transform.Find("AnimatorRoot/Text").GetComponent<Text>();
        txt.text = ((int)showNum).ToString();
    }

    public Def.FighterType GetFighterType()
    {
        return Def.FighterType.Enemy;
    }

    public Def.Direction GetFighterDirection()
    {
        return Dir;
    }
    #endregion
}
