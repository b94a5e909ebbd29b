// Writes StreamingAssets/config.bytes, the game's data: run `dotnet run --project StreamingAssets/ConfigGen -- StreamingAssets/config.bytes` from the repository root.
// Fields that are not set keep their default (0 or ""), which protobuf-net does not write.
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using GameDef;
using ProtoBuf;

string path = args.Length > 0 ? args[0] : Path.Combine(ProjectDir(), "..", "config.bytes");

// Localization rows: (id, English, simplified Chinese, traditional Chinese).
(int Id, string En, string Hans, string Hant)[] texts =
[
    (3, "Use a build card to place a wall now.", "现在使用建造卡放置一面墙。", "現在使用建造卡放置一面牆。"),
    (5, "Tap the rage button!", "点击狂暴按钮！", "點擊狂暴按鈕！"),
    (7, "Tap Upgrade to strengthen this fortification.", "点击升级，强化这个防御工事。", "點擊升級，強化這個防禦工事。"),
    (9, "Tap the flying enemy to make it your target.", "点击飞行敌人，将它设为目标。", "點擊飛行敵人，將它設為目標。"),
    (10, "Tap the item to buy one.", "点击道具购买一个。", "點擊道具購買一個。"),
    (11, "Tap the weapon rack to change weapons.", "点击武器架更换武器。", "點擊武器架更換武器。"),
    (12, "This fortification can be upgraded. Tap it!", "这个防御工事可以升级了，点击它！", "這個防禦工事可以升級了，點擊它！"),
    (13, "This side is already building.", "这一侧正在建造中。", "這一側正在建造中。"),
    (14, "Rage is already on.", "狂暴已经开启。", "狂暴已經開啟。"),
    (15, "No more room for this fortification.", "没有空间放置这个防御工事了。", "沒有空間放置這個防禦工事了。"),
    (16, "Not enough gold", "金币不足", "金幣不足"),
    (18, "Not enough resources", "资源不足", "資源不足"),
    (19, "The next wave is coming. Build quickly!", "下一波敌人即将到来，快建造！", "下一波敵人即將到來，快建造！"),
    (20, "Enemies are coming from the left. Tap to continue.", "敌人从左边来了，点击继续。", "敵人從左邊來了，點擊繼續。"),
    (21, "Tap the right half of the screen to turn right.", "点击屏幕右半边向右转。", "點擊螢幕右半邊向右轉。"),
    (22, "Tap the left half of the screen to turn left.", "点击屏幕左半边向左转。", "點擊螢幕左半邊向左轉。"),
    (23, "Tap the stone card to block the big enemy.", "点击石头卡，挡住大个子敌人。", "點擊石頭卡，擋住大個子敵人。"),
    (24, "A slow enemy is approaching from the left.", "一个慢速敌人正从左边靠近。", "一個慢速敵人正從左邊靠近。"),
    (25, "Tap the seaweed card to slow it down.", "点击海草卡，让它减速。", "點擊海草卡，讓它減速。"),
    (26, "Use the spike trap on the right.", "在右边使用尖刺陷阱。", "在右邊使用尖刺陷阱。"),
    (101, "Wall", "墙", "牆"),
    (102, "Stops enemies and raises the hero higher.", "阻挡敌人，并让英雄站得更高。", "阻擋敵人，並讓英雄站得更高。"),
    (103, "Spike trap", "尖刺陷阱", "尖刺陷阱"),
    (104, "Hurts ground enemies near it.", "伤害附近的地面敌人。", "傷害附近的地面敵人。"),
    (105, "Stone", "石头", "石頭"),
    (106, "Knocks enemies back.", "把敌人击退。", "把敵人擊退。"),
    (107, "Seaweed", "海草", "海草"),
    (108, "Slows down slow enemies.", "让慢速敌人减速。", "讓慢速敵人減速。"),
    (109, "Bomb", "炸弹", "炸彈"),
    (110, "Hurts every enemy on the screen.", "伤害屏幕上的所有敌人。", "傷害螢幕上的所有敵人。"),
    (111, "A bundle of bombs. Each one hits every enemy on the screen.", "一组炸弹，每个都能伤害屏幕上的所有敌人。", "一組炸彈，每個都能傷害螢幕上的所有敵人。"),
    (112, "5 bombs", "5个炸弹", "5個炸彈"),
    (113, "10 bombs", "10个炸弹", "10個炸彈"),
    (120, "Starter guns", "新手枪组", "新手槍組"),
    (121, "A pistol and a rifle. Simple and reliable.", "一把手枪和一把步枪，简单可靠。", "一把手槍和一把步槍，簡單可靠。"),
    (122, "Hunter guns", "猎人枪组", "獵人槍組"),
    (123, "A shotgun with splash damage and a venom gun that poisons.", "霰弹枪造成溅射伤害，毒液枪让敌人中毒。", "霰彈槍造成濺射傷害，毒液槍讓敵人中毒。"),
    (124, "Brawler guns", "格斗枪组", "格鬥槍組"),
    (125, "Brass knuckles hit hard, and the gold gun brings in money.", "铜指虎威力强大，黄金枪还能带来金币。", "銅指虎威力強大，黃金槍還能帶來金幣。"),
    (126, "First series", "第一系列", "第一系列"),
    (127, "The weapons you start with.", "一开始就拥有的武器。", "一開始就擁有的武器。"),
    (128, "Second series", "第二系列", "第二系列"),
    (129, "Stronger weapons, unlocked at level 5.", "更强的武器，第5关解锁。", "更強的武器，第5關解鎖。"),
    (1012, "Weapons", "武器", "武器"),
    (1013, "Weapons locked", "武器未解锁", "武器未解鎖"),
    (1015, "Upgrade", "升级", "升級"),
    (1016, "Cannot upgrade", "无法升级", "無法升級"),
    (1017, "Equipped", "已装备", "已裝備"),
    (1018, "Equip", "装备", "裝備"),
];
// Each text row becomes one LocalizationDefine, in array order, and duplicate ids are not checked.
// Other tables refer to these rows only by number (NameId, Introduce, Info, Name). The
// fortification loop also looks up its Introduce ids in this array with First, so removing a row
// it uses makes the run throw.
var localization = new LocalizationFile();
foreach (var t in texts)
    localization.LocalizationInfo.Add(new LocalizationDefine { ID = t.Id, English = t.En, ChineseSimplified = t.Hans, ChineseTraditional = t.Hant });

// There are two heroes, one per side. The single role group below pairs them through LeftID 1 and
// RightID 2, so renumbering a role means changing that group too.
var roles = new RoleInfoFile { RoleInfo = {
    new RoleDefine { ID = 1, Name = "LeftHero", HP = 100, PlayerResource = "Hero1", SkillID = 0 },
    new RoleDefine { ID = 2, Name = "RightHero", HP = 100, PlayerResource = "Hero2", SkillID = 0 } } };
var roleGroups = new RoleGroupFile { RoleGroupInfo = {
    new RoleGroupDefine { ID = 1, HeroName = "Heroes", LeftID = 1, RightID = 2, Price = 0, Introduce = "The two heroes" } } };

// Weapons: (id, name = resource, attack power, range, seconds between shots, skill id).
var weapons = new WeaponInfoFile();
// Each tuple becomes one WeaponDefine, and its name is used as both Name and WeaponResource, so
// renaming a weapon also changes the resource it names. Skill ids 3 to 6 match the Slow,
// Grapeshot, Poison and GoldRush rows of the skill table. Skill id 0 matches no skill row. The
// WEAPON enum in GameDef names id 5.
foreach (var (id, name, power, range, frequency, skill) in new[] {
    (1, "Pistol", 25, 5f, 0.6f, 0), (2, "Rifle", 20, 5f, 0.5f, 3), (3, "Shotgun", 30, 4.5f, 0.8f, 4),
    (4, "Venom", 20, 5f, 0.6f, 5), (5, "BrassKnuckles", 35, 4f, 0.7f, 0), (6, "GoldGun", 20, 5f, 0.6f, 6) })
    weapons.WeaponInfo.Add(new WeaponDefine { ID = id, Name = name, AttackPower = power, AttackRange = range,
        AttackFrequency = frequency, WeaponResource = name, SkillID = skill });

// Weapon groups: (id, name, left weapon, right weapon, price, introduce text, name text, power).
var weaponGroups = new WeaponGroupFile();
// Each group pairs two weapon ids as left and right: Starter 1 and 2, Hunter 3 and 4, Brawler 5
// and 6. The introduce and nameId values are text ids, for example 121 and 120 for Starter. The
// price and power of groups 2 and 3 are repeated by hand in the shop weapon rows, so they must be
// changed together.
foreach (var (id, name, left, right, price, introduce, nameId, power) in new[] {
    (1, "Starter", 1, 2, 0, 121, 120, 8), (2, "Hunter", 3, 4, 200, 123, 122, 12), (3, "Brawler", 5, 6, 300, 125, 124, 15) })
    weaponGroups.WeaponGroupInfo.Add(new WeaponGroupDefine { ID = id, Name = name, LeftID = left, RightID = right,
        Price = price, Introduce = introduce, NameId = nameId, Power = power });

// Series 1 holds group 1 and unlocks at level 0. Series 2 holds groups 2 and 3 with UnLockLevel 5,
// and text 129 says "unlocked at level 5", so changing one means changing the other.
var weaponSeries = new WeaponSeriesFile { WeaponSeriesInfo = {
    new WeaponSeriesDefine { ID = 1, Name = "First series", NameId = 126, Group = 1, UnLockLevel = 0, WeaponGroupID = { 1 }, Introduce = 127 },
    new WeaponSeriesDefine { ID = 2, Name = "Second series", NameId = 128, Group = 2, UnLockLevel = 5, WeaponGroupID = { 2, 3 }, Introduce = 129 } } };

// Skill 1 is what the Bomb item uses, and skills 3 to 6 are what the weapons use. No table built
// here refers to skill 2. Fields not set on a row stay 0.
var skills = new SkillInfoFile { SkillInfo = {
    new SkillDefine { ID = 1, Name = "Bomb", skillType = SkillType.FullScreenEnemy, AttackPower = 200 },
    new SkillDefine { ID = 2, Name = "Rage", skillType = SkillType.Rage, SpendResourceNum = 100, EffectiveTime = 8, AttackSpeed = 2, BuildSpeed = 2 },
    new SkillDefine { ID = 3, Name = "Slow", skillType = SkillType.ReduceSpeed, EffectiveTime = 3, AttackSpeed = 1, ReduceSpeedByPercent = 0.5f },
    new SkillDefine { ID = 4, Name = "Grapeshot", skillType = SkillType.Grapeshot, AttackRange = 1 },
    new SkillDefine { ID = 5, Name = "Poison", skillType = SkillType.Dot, EffectiveTime = 3, AttackSpeed = 1, HurtByPercent = 0.1f },
    new SkillDefine { ID = 6, Name = "GoldRush", skillType = SkillType.GiveMoney, EffectiveTime = 3, AttackSpeed = 1, AttackRange = 1,
        ReduceSpeedByPercent = 0.8f, HurtByPercent = 0.05f } } };

// Enemies: (id, type, hp, attack power, range, seconds between attacks, move speed, resource dropped, name = resource).
var enemies = new EnemyInfoFile();
// Each tuple becomes one EnemyDefine, and its name fills both EnemyResourceID and EnemyName.
// GameHost.Boot loads the Flyer and Runner prefabs by these names. Only id 4 is AirForce.
foreach (var (id, type, hp, power, range, frequency, speed, drop, name) in new[] {
    (1, EnemyType.Army, 60, 5, 1f, 1.5f, 0.5f, 20, "Grunt"), (2, EnemyType.Army, 150, 10, 1f, 2f, 0.4f, 40, "Brute"),
    (3, EnemyType.Army, 40, 4, 1f, 1f, 0.9f, 15, "Runner"), (4, EnemyType.AirForce, 50, 5, 1f, 1.5f, 0.6f, 25, "Flyer") })
    enemies.EnemyInfo.Add(new EnemyDefine { ID = id, EnemyType = type, HP = hp, AttackPower = power, AttackRange = range,
        AttackFrequency = frequency, MoveSpeed = speed, GetResourceNum = drop, SkillID = 0, EnemyResourceID = name, EnemyName = name });

// Enemy groups: group i + 1 spawns these enemy ids.
int[][] groupMembers = [[1], [1, 1], [1, 3], [2], [4], [1, 2, 3], [4, 1]];
// Group ids come from the array position plus one. For example, groupMembers[5] = [1, 2, 3]
// becomes group 6, which spawns a Grunt, a Brute and a Runner. AddRange keeps repeats, so group 2
// lists enemy 1 twice. Member ids are not checked against the enemy table.
var enemyGroups = new EnemyGroupFile();
for (int i = 0; i < groupMembers.Length; i++)
{
    var group = new EnemyGroupDefine { ID = i + 1 };
    group.EnemyID.AddRange(groupMembers[i]);
    enemyGroups.EnemyGroupInfo.Add(group);
}

// Fortifications: four types with five levels each, IDs 1-5 Building, 6-10 Peg, 11-15 Stone, 16-20 Seaweed.
int[] upgradeCoin = [0, 100, 150, 200, 250];
// Both gate arrays and upgradeCoin are indexed by level - 1, so level 1 gets 0 in each. For
// example, Peg level 3 gets UpgradeNeedCoin 150 and UpGradeLevel 10, while Stone level 3 gets 150
// and 11.
int[] pegUpgradeGate = [0, 7, 10, 12, 14], otherUpgradeGate = [0, 9, 11, 13, 15];
var fortifications = new FortificationFile();
// Twenty rows are built: four types, five levels each. The ID comes from the enum value, not from
// this loop's order.
foreach (var type in new[] { FortificationType.Building, FortificationType.Peg, FortificationType.Stone, FortificationType.Seaweed })
    for (int level = 1; level <= 5; level++)
    {
        // Fortification fills in the per-type values. The assignments that follow come after it,
        // so they set ID, Type, Level and the upgrade fields on every row.
        var f = Fortification(type, level);
        // This gives the ranges named in the comment above only when Building through Seaweed have
        // the values 1 to 4. For example, with Stone = 3, level 2 gets (3 - 1) * 5 + 2 = 12.
        f.ID = ((int)type - 1) * 5 + level;
        f.Type = type;
        f.Level = level;
        f.UpgradeNeedCoin = upgradeCoin[level - 1];
        f.UpGradeLevel = (type == FortificationType.Peg ? pegUpgradeGate : otherUpgradeGate)[level - 1];
        // This copies the English text of the Introduce id that Fortification set (102, 104, 106
        // or 108). First throws InvalidOperationException if that id has no text row.
        f.EnglishIntroduce = texts.First(t => t.Id == f.Introduce).En;
        fortifications.Fortification.Add(f);
    }

// There is one item, Bomb. It points to skill 1 and to text ids 110 (introduce) and 109 (name).
var items = new ItemInfoFile { ItemInfo = {
    new ItemDefine { ID = 1, Name = "Bomb", Icon = "bomb", Price = 30, LockLevel = 3, SkillID = 1, Introduce = 110, NameId = 109 } } };

var coins = new CoinDefineFile();
// The icon name comes from the id, so id 3 gets "coin3". Each pack's Num and Price are given as
// they stand.
foreach (var (id, num, price) in new[] { (1, 60, 6), (2, 130, 12), (3, 350, 30), (4, 600, 50), (5, 850, 68), (6, 1700, 128) })
    coins.CoinInfo.Add(new CoinDefine { ID = id, Icon = $"coin{id}", Num = num, Price = price });

// VIP levels: (level, total recharge, property bonus, bombs given (item 1), coins given).
var vip = new VIPInfoFile();
// Each level becomes one VIPDefine with ID equal to Level. A gift of item 1 is added only when
// bombs > 0, so levels 1 and 2 have an empty GiftItems list, and level 4 gets one GiftItem { ID 1,
// Num 3 }.
foreach (var (level, recharge, bonus, bombs, giftCoin) in new[] {
    (1, 60, 1.05f, 0, 0), (2, 130, 1.1f, 0, 0), (3, 350, 1.15f, 2, 0), (4, 600, 1.2f, 3, 0), (5, 1700, 1.3f, 5, 500) })
{
    var v = new VIPDefine { ID = level, Level = level, AllRechargeCoinNum = recharge, PropertyAdd = bonus, GiftCoin = giftCoin };
    if (bombs > 0) v.GiftItems.Add(new GiftItem { ID = 1, Num = bombs });
    vip.VIPInfo.Add(v);
}

// These are two bomb bundles that share the introduce text 111 and take their names from texts 112
// and 113. Num 5 and 10 match what those texts say.
var shopBombs = new ShopBombDefineFile { ShopBombInfo = {
    new ShopBombDefine { ID = 1, Icon = "bomb", Num = 5, Price = 120, Info = 111, Name = 112, ExtraIntroduce = 0 },
    new ShopBombDefine { ID = 2, Icon = "bomb", Num = 10, Price = 220, Info = 111, Name = 113, ExtraIntroduce = 0 } } };
// Rows 2 and 3 copy weapon groups 2 and 3. Icon is the group name, LeftIcon and RightIcon are that
// group's left and right weapon names, and Price, Info, Name and Power are the group's values.
// Group 1 has no shop row.
var shopWeapons = new ShopWeaponDefineFile { ShopWeaponInfo = {
    new ShopWeaponDefine { ID = 2, Icon = "Hunter", Price = 200, Info = 123, Name = 122, Power = 12, LeftIcon = "Shotgun", RightIcon = "Venom" },
    new ShopWeaponDefine { ID = 3, Icon = "Brawler", Price = 300, Info = 125, Name = 124, Power = 15, LeftIcon = "BrassKnuckles", RightIcon = "GoldGun" } } };

// Waves: (left group, right group, time in seconds, time span); group 0 = none. A time span > 0
// spawns left first and right that many seconds later; <= 0 spawns right first, then left after -span.
(int L, int R, float T, float TS)[][] firstWaves =
[
    [(1, 0, 3, 0), (0, 1, 10, 0)],
    [(1, 0, 3, 0), (2, 0, 15, 0), (0, 2, 15, 0)],
    [(0, 4, 3, 0), (1, 0, 12, 0), (4, 0, 12, 0)],
    [(2, 0, 3, 0), (0, 3, 10, 0)],
    [(4, 0, 3, 0), (0, 2, 12, 0)],
    [(2, 3, 3, 2), (3, 2, 12, -2)],
    [(2, 0, 3, 0), (0, 3, 10, 0), (0, 4, 10, 0)],
    [(0, 5, 3, 0), (2, 0, 10, 0), (0, 7, 10, 0)],
];
(int L, int R, float T, float TS)[] midWaves = [(3, 5, 3, 2), (6, 2, 12, -2), (7, 6, 12, 2)];   // levels 9-14
(int L, int R, float T, float TS)[] lateWaves = [(6, 7, 3, 2), (7, 6, 12, -2), (6, 6, 12, 2)];  // levels 15-20

// This builds levels 1 to 20. Every level costs SpendHP 1 and starts with BaseResourceNum 200.
var levels = new LevelDefineFile();
for (int n = 1; n <= 20; n++)
{
    // Levels 1 to 10 use Root_1 and levels 11 to 20 use Root_2. CoinRewords is 30 for levels 1 to
    // 7, 40 for 8 to 14 and 50 for 15 to 20, so level 8 gets 40.
    var level = new LevelDefine { ID = n, Name = $"Level {n}", SpendHP = 1, BaseResourceNum = 200,
        LevelResource = n <= 10 ? "Root_1" : "Root_2", CoinRewords = n <= 7 ? 30 : n <= 14 ? 40 : 50 };
    // Levels 1 to 8 each take their own list, firstWaves[n - 1], so firstWaves needs at least
    // eight entries. Levels 9 to 14 share midWaves and levels 15 to 20 share lateWaves. Every
    // nonzero group id used in the waves must be one of enemy groups 1 to 7. For example, level
    // 6's first wave is groups 2 and 3 at 3 s with span 2.
    foreach (var w in n <= 8 ? firstWaves[n - 1] : n <= 14 ? midWaves : lateWaves)
        level.EnemyGroupID.Add(new EnemyWaveDefine { LeftID = w.L, RightID = w.R, Time = w.T, TimeSpan = w.TS });
    levels.LevelInfo.Add(level);
}

// Every table built above is attached here. The read-back further down reads a row list from each
// of them.
var config = new ClientConfig
{
    Fortification = fortifications, EnemyInfo = enemies, RoleInfo = roles, SkillInfo = skills, ItemInfo = items,
    EnemyGroupInfo = enemyGroups, LevelInfo = levels, RoleGroupInfo = roleGroups, CoinInfo = coins, VIPInfo = vip,
    WeaponGroupInfo = weaponGroups, WeaponInfo = weapons, LocalizationInfo = localization, WeaponSeriesInfo = weaponSeries,
    ShopWeaponInfo = shopWeapons, ShopBombInfo = shopBombs,
};
// File.Create replaces any existing file at the path.
using (var stream = File.Create(path))
    Serializer.Serialize(stream, config);

// Read the file back and show every table's row count.
ClientConfig c;
// Reading the file straight back checks that it deserializes as a ClientConfig. The counts printed
// below come from this copy, not from the objects in memory.
using (var stream = File.OpenRead(path))
    c = Serializer.Deserialize<ClientConfig>(stream);
Console.WriteLine($"Wrote {Path.GetFullPath(path)} ({new FileInfo(path).Length} bytes)");
// Each entry pairs a table name with its row count. The format {table,-17} left-aligns the names
// in 17 characters, one more than the longest name.
foreach (var (table, count) in new[] {
    ("Fortification", c.Fortification.Fortification.Count), ("EnemyInfo", c.EnemyInfo.EnemyInfo.Count),
    ("RoleInfo", c.RoleInfo.RoleInfo.Count), ("SkillInfo", c.SkillInfo.SkillInfo.Count),
    ("ItemInfo", c.ItemInfo.ItemInfo.Count), ("EnemyGroupInfo", c.EnemyGroupInfo.EnemyGroupInfo.Count),
    ("LevelInfo", c.LevelInfo.LevelInfo.Count), ("RoleGroupInfo", c.RoleGroupInfo.RoleGroupInfo.Count),
    ("CoinInfo", c.CoinInfo.CoinInfo.Count), ("VIPInfo", c.VIPInfo.VIPInfo.Count),
    ("WeaponGroupInfo", c.WeaponGroupInfo.WeaponGroupInfo.Count), ("WeaponInfo", c.WeaponInfo.WeaponInfo.Count),
    ("LocalizationInfo", c.LocalizationInfo.LocalizationInfo.Count), ("WeaponSeriesInfo", c.WeaponSeriesInfo.WeaponSeriesInfo.Count),
    ("ShopWeaponInfo", c.ShopWeaponInfo.ShopWeaponInfo.Count), ("ShopBombInfo", c.ShopBombInfo.ShopBombInfo.Count) })
    Console.WriteLine($"  {table,-17} {count}");

// The per-type values of one fortification level; ID, Type, Level and upgrade data are set by the caller.
static FortificationDefine Fortification(FortificationType type, int level) => type switch
{
    FortificationType.Building => new FortificationDefine { Name = "Wall", Icon = "Box", BuildSpeed = 2, DurationTime = 0,
        HP = 200 + 50 * (level - 1), SpendResourceNum = 50, UnlockLevelNum = 0, NameId = 101, Introduce = 102,
        DestroyEffectsName = "BoxBoom", FortificationImageName = $"box_{level}" },
    // Enemies that walk onto a trap strike it (Enemy.BeatBack); a high HP lets the spike trap and the
    // seaweed last their DurationTime.
    FortificationType.Peg => new FortificationDefine { Name = "Spike", Icon = "Peg", BuildSpeed = 1, DurationTime = 10, HP = 1000,
        AttackPower = 15 + 5 * (level - 1), AttackRange = 1, AttackFrequency = 1, SpendResourceNum = 40, UnlockLevelNum = 6,
        NameId = 103, Introduce = 104, DestroyEffectsName = "TrapBoom", FortificationImageName = $"peg_{level}" },
    FortificationType.Stone => new FortificationDefine { Name = "Stone", Icon = "Stone", BuildSpeed = 1, DurationTime = 8,
        HP = 30 + 10 * (level - 1), AttackRange = 1, AttackFrequency = 1, SpendResourceNum = 40, UnlockLevelNum = 2,
        NameId = 105, Introduce = 106, DestroyEffectsName = "TrapBoom", FortificationImageName = $"stone_{level}" },
    FortificationType.Seaweed => new FortificationDefine { Name = "Seaweed", Icon = "Seaweed", BuildSpeed = 1, DurationTime = 10, HP = 1000,
        AttackRange = 2, AttackFrequency = 1, MoveSpeed = 0.5f, SpendResourceNum = 30, UnlockLevelNum = 4,
        NameId = 107, Introduce = 108, DestroyEffectsName = "TrapBoom", FortificationImageName = $"seaweed_{level}" },
    _ => throw new ArgumentOutOfRangeException(nameof(type)),
};

// This project's directory, taken from where this source file was compiled.
static string ProjectDir([CallerFilePath] string file = "") => Path.GetDirectoryName(file);
