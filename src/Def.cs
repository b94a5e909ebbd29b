/*
 * Gathers the game's shared constants in one class: sentinels, limits, resource and hierarchy
 * paths, texts, Animator hashes and fixed vectors, grouped into nested classes by use. Numbers and
 * strings are const, while the Vector3 values and Animator hashes are static readonly, because C#
 * allows const only for primitive types and strings. Const values are copied into the code that
 * uses them, so a change here needs that code to be rebuilt.
 */
using UnityEngine;

public class Def {

    /// <summary>
    /// None is -1 and Zero is 0; compare with these names rather than the literal numbers where
    /// these constants are already in use.
    /// </summary>
    public const int None = -1;
    public const int Zero = 0;
    public const float FloatZero = 0.0001f;
    public const string Empty = "";
    public const float ShowInfoTimes = 1;
    public const float ToEndTimeScale = 0.2f;


    public enum Direction {
        Left,
        Right
    }

    /// <summary>
    /// Vector3 is a struct, so code that reads these fields gets its own copy and cannot change the
    /// shared value.
    /// </summary>
    public static readonly Vector3 REVERSE = new Vector3(0, 180, 0);

    public static readonly Vector3 UP = new Vector3(0, 90, 0);

    /// <summary>
    /// Negates only z and leaves x and y at 1.
    /// </summary>
    public static readonly Vector3 SCALE_BACK = new Vector3(1, 1, -1);

    /// <summary>
    /// Six string keys, each paired with a count; the counts rise 6, 12, 30, 50, 68, 128 from
    /// Index1 to Index6, and each IndexN goes with IndexN_Num.
    /// </summary>
    public class Lajiao {
        public const string Index1 = "lajoin000077";
        public const int Index1_Num = 6;
        public const string Index2 = "lajoin000078";
        public const int Index2_Num = 12;
        public const string Index3 = "lajoin000079";
        public const int Index3_Num = 30;
        public const string Index4 = "lajoin000080";
        public const int Index4_Num = 50;
        public const string Index5 = "lajoin000081";
        public const int Index5_Num = 68;
        public const string Index6 = "lajoin000082";
        public const int Index6_Num = 128;
    }

    /// <summary>
    /// Limits and amounts; MaxEnergyNum and MaxItemNum are both 99.
    /// </summary>
    public class Player {
        public const int MaxEnergyNum = 99;
        public const int DefaultAndEachBuyEnergyNum = 5;
        public const int EnergyRecover = 20;
        public const int MaxItemNum = 99;
        public const int MaxPackageNum = 4;
        public const int FortificationMaxLevel = 5;
        public const int FirstBuyGetCoin = 300;
    }

    /// <summary>
    /// Width and Heigh give a 16:9 ratio (1280 / 720 = 16 / 9).
    /// </summary>
    public class Screen {
        public const float Size = 3.6f;
        public const float Width = 1280f;
        public const float Heigh = 720f;
    }

    /// <summary>
    /// Entries ending in a slash are folder prefixes to join with an asset name; the others, such
    /// as BuildEffect or Gold, name a single asset.
    /// </summary>
    public class ResourcePath {
        public const string RoleModel = "Roles/Model/";
        public const string Enemy = "Enemy/";
        public const string EnemyModel = "Enemy/Model/";
        public const string Fortification = "Fortification/";
        public const string Bullet = "Bullet/";
        public const string Scene = "Scenes/";
        public const string Element = "Elements/";
        public const string FortificationItem = "Elements/FortificationItem";
        public const string Sprite = "Sprite/";
        public const string BuildEffect = "Effects/build";
        public const string DustEffect = "Effects/dust";
        public const string Effect = "Effects/";
        public const string FortificationBg = "Sprite/FortificationBg/";
        public const string FortificationIcon = "Sprite/FortificationIcon/";
        public const string Gold = "Effects/Gold";
        public const string Gun = "Roles/Gun/";
        public const string RageEffect = "Effects/RageFire";
        public const string RageEffect2 = "Effects/RageLight";
    }

    public class ItemEffect {
        public const string AttackFullScreen = "AttackFullScreen";
    }

    public class FortificationBgName {
        public const string Building = "card_green_di";
        public const string Peg = "card_read_di";
        public const string Stone = "card_yellow_di";
        public const string Seaweed = "card_blue_di";
    }

    /// <summary>
    /// Animator.StringToHash turns each name into the int ID that Animator methods accept, computed
    /// once when the class is first used. Each string must match the state or parameter name in the
    /// controller exactly, including case, or the hash finds nothing.
    /// </summary>
    public class AnimationName {
        public static readonly int MOVE = Animator.StringToHash("move");
        public static readonly int ATTACK = Animator.StringToHash("attack");
        public static readonly int STANDARD = Animator.StringToHash("standard");
        public static readonly int BUILD = Animator.StringToHash("build");
        public static readonly int RAGE_ATTACK = Animator.StringToHash("rage");
        public static readonly int DEAD = Animator.StringToHash("dead");
        public static readonly int HIT = Animator.StringToHash("hit");
        public static readonly int FORTIFICATION_LOPP =
            Animator.StringToHash("FortificationUpLoop_Ani");
        public static readonly int FORTIFICATION_UPGRADE =
            Animator.StringToHash("FortificationUp_Ani");
        public static readonly int UPGRADE_ICON = Animator.StringToHash("upgrade2_ani");
        public static readonly int ENERGYSHOW = Animator.StringToHash("NoEnegyShow_ani");
        public static readonly int MID_TO_RIGHT = Animator.StringToHash("MidToRight");
        public static readonly int RIGHT_TO_MID = Animator.StringToHash("RightToMid");
        public static readonly int MID_TO_LEFT = Animator.StringToHash("MidToLeft");
        public static readonly int LEFT_TO_MID = Animator.StringToHash("LeftToMid");
        public static readonly int STOP_WATCH = Animator.StringToHash("StopWatch_ani");
        public static readonly int MASK = Animator.StringToHash("Mask");
        public static readonly int UNLOCK = Animator.StringToHash("unlock");
        public static readonly int WIN_EFFECT =
            Animator.StringToHash("Win_Eff");
        public static readonly int IETM_TO_EMPTY =
            Animator.StringToHash("ItemToEmpty");
        public static readonly int FORTIFICATION_ANIM =
            Animator.StringToHash("Fortification_Ani");
        public static readonly int ITEM_ANIM =
            Animator.StringToHash("PrpupPanel_Ani");
        public static readonly int WEAPON_LOCK =
            Animator.StringToHash("Lock_ani");
        public static readonly int WEAPON_UNLOCK =
            Animator.StringToHash("LeftRightLight_ani");
        public static readonly int WEAPON_LOCK_TIME =
            Animator.StringToHash("LockUn_ani");
        public static readonly int WEAPON_DEDAULT =
            Animator.StringToHash("Default");

        public static readonly int WEAPON_RIGHT_MID =
            Animator.StringToHash("WeaRightToMid");
        public static readonly int WEAPON_MID_RIGHT =
            Animator.StringToHash("WeaMidToRight");
        public static readonly int WEAPON_LEFT_MID =
            Animator.StringToHash("WeaLeftToMid");
        public static readonly int WEAPON_MID_LEFT =
            Animator.StringToHash("WeaMidToLeft");

    }

    public enum FighterType {
        Role,
        Enemy
    }

    /// <summary>
    /// Must match a tag defined in the project's tag list, since Unity compares tags by exact
    /// string.
    /// </summary>
    public class Tag {
        public const string AirForce = "AirForce";
    }

    /// <summary>
    /// Texts shown to the player, kept in one place so they can be changed without searching the
    /// code.
    /// </summary>
    public class Text {
        public const string Escape = "再次点击返回退出游戏";
        public const string UnAuthenticate = "请等待登陆结果";
        public const string BuySuccess = "购买成功";
        public const string RestoreSuccess = "成功恢复购买记录";
        public const string RestoreFail = "没有可恢复购买记录";
    }

    /// <summary>
    /// Slash-separated object paths that start from an object named Canvas.
    /// </summary>
    public class BtnPath {
        public const string TryAgainBtnPath = "Canvas/Play";
        public const string HomeBtnPath = "Canvas/Home";
    }

    /// <summary>
    /// Mixes plain child names such as Lock or EquipZi with prefab paths under Elements/ and a
    /// Canvas path.
    /// </summary>
    public class GameObjectPath {
        public const string LockLevelSprite = "Lock";
        public const string UnLockLevelSprite = "UnLock";
        public const string LevelPagePrefab = "Elements/LevelPage";
        public const string ItemPrefab = "Elements/Item";
        public const string EquipSrite = "EquipZi";
        public const string EquipedSrite = "EquipedZi";
        public const string BuyCoinPanel = "Canvas/ShopPanel";
        public const string CoinItemPrefab = "Elements/CoinItem";
    }
}
