/*
 * Declares protobuf-net message contracts for game data tables: fortifications, fortification grid
 * cells, items, levels with nested enemy waves, localized text, role groups and roles. Most tables
 * pair a row type of scalar and string fields with a container type whose only member is a
 * repeated list of those rows under tag 1, so a whole table is read or written as one container
 * message. EnemyWaveDefine has no container of its own and travels only inside LevelDefine. The
 * types hold data and no logic. Every class keeps an extension object so that fields with tags not
 * declared here are kept on read and written out again.
 */
namespace GameDef
{
  using System;
  using System.Collections.Generic;
  using ProtoBuf;

  /// <summary>
  /// One fortification row with tags 1 to 21 in declaration order. The tag numbers, not the C#
  /// property names, identify each field on the wire, so renaming a property keeps old data
  /// readable while renumbering a tag does not.
  /// </summary>
  [Serializable, ProtoContract(Name=@"FortificationDefine")]
  public class FortificationDefine : IExtensible
  {
    /// <summary>
    /// protobuf-net needs a parameterless constructor to create each row before it applies the
    /// fields it reads. The field initializers give strings the value "" rather than null.
    /// </summary>
    public FortificationDefine() {}
    
    private int _ID;
    /// <summary>
    /// TwosComplement writes the int as a plain varint without a zigzag step. For example, 300
    /// takes two bytes, while -1 is sign-extended to ten bytes. The key byte for tag 1 as a varint
    /// is (1&lt;&lt;3)|0 = 0x08.
    /// </summary>
    [ProtoMember(1, IsRequired = false, Name=@"ID", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int ID
    {
      get { return _ID; }
      set { _ID = value; }
    }
    /// <summary>
    /// A row read from data that lacks tag 2 keeps this initializer, so Name is "" rather than
    /// null. Strings are length-delimited, so the key is (2&lt;&lt;3)|2 = 0x12.
    /// </summary>
    private string _Name = string.Empty;
    [ProtoMember(2, IsRequired = false, Name=@"Name", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute("")]
    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }
    /// <summary>
    /// The enum is written as its integer value in a varint. Because None is the declared default,
    /// a row whose type is None writes nothing for tag 3 and reads back as None.
    /// </summary>
    private FortificationType _Type = FortificationType.None;
    [ProtoMember(3, IsRequired = false, Name=@"Type", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(FortificationType.None)]
    public FortificationType Type
    {
      get { return _Type; }
      set { _Type = value; }
    }
    private string _Icon = string.Empty;
    [ProtoMember(4, IsRequired = false, Name=@"Icon", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute("")]
    public string Icon
    {
      get { return _Icon; }
      set { _Icon = value; }
    }
    /// <summary>
    /// FixedSize stores the float as four little-endian bytes after key (5&lt;&lt;3)|5 = 45. A
    /// value of 0f equals the default and is omitted.
    /// </summary>
    private float _BuildSpeed = default(float);
    [ProtoMember(5, IsRequired = false, Name=@"BuildSpeed", DataFormat = DataFormat.FixedSize)]
    [System.ComponentModel.DefaultValueAttribute(default(float))]
    public float BuildSpeed
    {
      get { return _BuildSpeed; }
      set { _BuildSpeed = value; }
    }
    /// <summary>
    /// Uses the same fixed 32-bit float encoding as BuildSpeed. A missing tag 6 reads back as 0f.
    /// </summary>
    private float _DurationTime = default(float);
    [ProtoMember(6, IsRequired = false, Name=@"DurationTime", DataFormat = DataFormat.FixedSize)]
    [System.ComponentModel.DefaultValueAttribute(default(float))]
    public float DurationTime
    {
      get { return _DurationTime; }
      set { _DurationTime = value; }
    }
    /// <summary>
    /// With a DefaultValue of 0, an HP of 0 writes no bytes and an absent tag reads back as 0, so
    /// zero and missing cannot be told apart after a round trip.
    /// </summary>
    private int _HP;
    [ProtoMember(7, IsRequired = false, Name=@"HP", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int HP
    {
      get { return _HP; }
      set { _HP = value; }
    }
    private int _AttackPower;
    [ProtoMember(8, IsRequired = false, Name=@"AttackPower", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int AttackPower
    {
      get { return _AttackPower; }
      set { _AttackPower = value; }
    }
    private int _AttackRange;
    [ProtoMember(9, IsRequired = false, Name=@"AttackRange", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int AttackRange
    {
      get { return _AttackRange; }
      set { _AttackRange = value; }
    }
    /// <summary>
    /// This is an int varint like AttackPower and AttackRange. A negative value would cost ten
    /// bytes on the wire.
    /// </summary>
    private int _AttackFrequency;
    [ProtoMember(10, IsRequired = false, Name=@"AttackFrequency", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int AttackFrequency
    {
      get { return _AttackFrequency; }
      set { _AttackFrequency = value; }
    }
    /// <summary>
    /// MoveSpeed is a fixed 32-bit float with key (11&lt;&lt;3)|5 = 93, which still fits in one
    /// byte.
    /// </summary>
    private float _MoveSpeed = default(float);
    [ProtoMember(11, IsRequired = false, Name=@"MoveSpeed", DataFormat = DataFormat.FixedSize)]
    [System.ComponentModel.DefaultValueAttribute(default(float))]
    public float MoveSpeed
    {
      get { return _MoveSpeed; }
      set { _MoveSpeed = value; }
    }
    private int _SpendResourceNum;
    [ProtoMember(12, IsRequired = false, Name=@"SpendResourceNum", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int SpendResourceNum
    {
      get { return _SpendResourceNum; }
      set { _SpendResourceNum = value; }
    }
    private int _UnlockLevelNum;
    [ProtoMember(13, IsRequired = false, Name=@"UnlockLevelNum", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int UnlockLevelNum
    {
      get { return _UnlockLevelNum; }
      set { _UnlockLevelNum = value; }
    }
    /// <summary>
    /// Introduce is an int here and in ItemDefine but a string in RoleGroupDefine, so values of the
    /// same name cannot be shared across these types without conversion.
    /// </summary>
    private int _Introduce;
    [ProtoMember(14, IsRequired = false, Name=@"Introduce", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int Introduce
    {
      get { return _Introduce; }
      set { _Introduce = value; }
    }
    /// <summary>
    /// The string key (15&lt;&lt;3)|2 = 122 is the last key in this class that fits in one varint
    /// byte.
    /// </summary>
    private string _DestroyEffectsName = string.Empty;
    [ProtoMember(15, IsRequired = false, Name=@"DestroyEffectsName", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute("")]
    public string DestroyEffectsName
    {
      get { return _DestroyEffectsName; }
      set { _DestroyEffectsName = value; }
    }
    /// <summary>
    /// The key for tag 16 is (16&lt;&lt;3)|0 = 128. That needs two varint bytes, so every present
    /// field from tag 16 onward costs one extra byte.
    /// </summary>
    private int _UpgradeNeedCoin;
    [ProtoMember(16, IsRequired = false, Name=@"UpgradeNeedCoin", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int UpgradeNeedCoin
    {
      get { return _UpgradeNeedCoin; }
      set { _UpgradeNeedCoin = value; }
    }
    /// <summary>
    /// Level and UpGradeLevel are separate int fields under tags 17 and 19. Nothing in this type
    /// keeps them consistent.
    /// </summary>
    private int _Level;
    [ProtoMember(17, IsRequired = false, Name=@"Level", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int Level
    {
      get { return _Level; }
      set { _Level = value; }
    }
    /// <summary>
    /// Tag 18 is written as a length-delimited string. An empty name is omitted because it equals
    /// the "" default.
    /// </summary>
    private string _FortificationImageName = string.Empty;
    [ProtoMember(18, IsRequired = false, Name=@"FortificationImageName", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute("")]
    public string FortificationImageName
    {
      get { return _FortificationImageName; }
      set { _FortificationImageName = value; }
    }
    private int _UpGradeLevel;
    [ProtoMember(19, IsRequired = false, Name=@"UpGradeLevel", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int UpGradeLevel
    {
      get { return _UpGradeLevel; }
      set { _UpGradeLevel = value; }
    }
    /// <summary>
    /// The string key for tag 20 is (20&lt;&lt;3)|2 = 162, which takes two bytes.
    /// </summary>
    private string _EnglishIntroduce = string.Empty;
    [ProtoMember(20, IsRequired = false, Name=@"EnglishIntroduce", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute("")]
    public string EnglishIntroduce
    {
      get { return _EnglishIntroduce; }
      set { _EnglishIntroduce = value; }
    }
    /// <summary>
    /// NameId under tag 21 is the highest tag in this contract. A new field needs a tag of 22 or
    /// above that was never used before.
    /// </summary>
    private int _NameId;
    [ProtoMember(21, IsRequired = false, Name=@"NameId", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int NameId
    {
      get { return _NameId; }
      set { _NameId = value; }
    }
    /// <summary>
    /// The field is null until the extension store is first requested. It holds any fields read
    /// from data whose tags this contract does not declare.
    /// </summary>
    private IExtension extensionObject;
    /// <summary>
    /// Extensible.GetExtensionObject creates the store and saves it through the ref field when
    /// createIfMissing is true. When createIfMissing is false, it returns the current value, which
    /// may be null.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// The container for the fortification table: a single repeated field of FortificationDefine
  /// rows.
  /// </summary>
  [Serializable, ProtoContract(Name=@"FortificationFile")]
  public class FortificationFile : IExtensible
  {
    public FortificationFile() {}
    
    /// <summary>
    /// The list is readonly and exposed through a getter only, so protobuf-net adds each decoded
    /// row to this instance. Reading into an object that already holds rows appends to them.
    /// Duplicate IDs stay as separate entries.
    /// </summary>
    private readonly List<global::GameDef.FortificationDefine> _Fortification = new List<global::GameDef.FortificationDefine>();
    /// <summary>
    /// Each row is a length-delimited sub-message with key (1&lt;&lt;3)|2 = 0x0A. An empty list
    /// writes nothing and reads back as an empty list, never null, because the initializer creates
    /// it.
    /// </summary>
    [ProtoMember(1, Name=@"Fortification", DataFormat = DataFormat.Default)]
    public List<global::GameDef.FortificationDefine> Fortification
    {
      get { return _Fortification; }
    }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
namespace GameDef
{
  using System;
  using System.Collections.Generic;
  using ProtoBuf;

  /// <summary>
  /// A fortification grid cell row with an int ID, an int unlock level and two strings, encoded the
  /// same way as the fields of FortificationDefine.
  /// </summary>
  [Serializable, ProtoContract(Name=@"FortificationGridDefine")]
  public class FortificationGridDefine : IExtensible
  {
    public FortificationGridDefine() {}
    
    private int _ID;
    [ProtoMember(1, IsRequired = false, Name=@"ID", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int ID
    {
      get { return _ID; }
      set { _ID = value; }
    }
    private string _Name = string.Empty;
    /// <summary>
    /// Name uses tag 3 while UnLockLevelNum below uses tag 2. The tag numbers, not the declaration
    /// order, decide the wire layout.
    /// </summary>
    [ProtoMember(3, IsRequired = false, Name=@"Name", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute("")]
    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }
    private int _UnLockLevelNum;
    /// <summary>
    /// The property is spelled UnLockLevelNum here but UnlockLevelNum in FortificationDefine. Code
    /// that looks members up by name must use each type's exact spelling.
    /// </summary>
    [ProtoMember(2, IsRequired = false, Name=@"UnLockLevelNum", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int UnLockLevelNum
    {
      get { return _UnLockLevelNum; }
      set { _UnLockLevelNum = value; }
    }
    /// <summary>
    /// Info is a length-delimited string under tag 4. An absent or empty value reads back as "".
    /// </summary>
    private string _Info = string.Empty;
    [ProtoMember(4, IsRequired = false, Name=@"Info", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute("")]
    public string Info
    {
      get { return _Info; }
      set { _Info = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// The container for grid rows. Its single list field is named FortificationGridInfo and uses tag
  /// 1.
  /// </summary>
  [Serializable, ProtoContract(Name=@"FortificationGridDefineFile")]
  public class FortificationGridDefineFile : IExtensible
  {
    public FortificationGridDefineFile() {}
    
    /// <summary>
    /// Like the other containers, this list is created once and only appended to by
    /// deserialization.
    /// </summary>
    private readonly List<global::GameDef.FortificationGridDefine> _FortificationGridInfo = new List<global::GameDef.FortificationGridDefine>();
    [ProtoMember(1, Name=@"FortificationGridInfo", DataFormat = DataFormat.Default)]
    public List<global::GameDef.FortificationGridDefine> FortificationGridInfo
    {
      get { return _FortificationGridInfo; }
    }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
namespace GameDef
{
  using System;
  using System.Collections.Generic;
  using ProtoBuf;

  /// <summary>
  /// An item row with eight fields under tags 1 to 8, all of them varint ints except the two
  /// strings Name and Icon.
  /// </summary>
  [Serializable, ProtoContract(Name=@"ItemDefine")]
  public class ItemDefine : IExtensible
  {
    public ItemDefine() {}
    
    private int _ID;
    [ProtoMember(1, IsRequired = false, Name=@"ID", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int ID
    {
      get { return _ID; }
      set { _ID = value; }
    }
    private string _Name = string.Empty;
    [ProtoMember(2, IsRequired = false, Name=@"Name", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute("")]
    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }
    private string _Icon = string.Empty;
    [ProtoMember(3, IsRequired = false, Name=@"Icon", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute("")]
    public string Icon
    {
      get { return _Icon; }
      set { _Icon = value; }
    }
    /// <summary>
    /// Price is a varint int. A price of 0 is not written and reads back as 0.
    /// </summary>
    private int _Price;
    [ProtoMember(4, IsRequired = false, Name=@"Price", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int Price
    {
      get { return _Price; }
      set { _Price = value; }
    }
    /// <summary>
    /// LockLevel is an int whose default is 0, so data that omits tag 5 gives 0.
    /// </summary>
    private int _LockLevel;
    [ProtoMember(5, IsRequired = false, Name=@"LockLevel", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int LockLevel
    {
      get { return _LockLevel; }
      set { _LockLevel = value; }
    }
    /// <summary>
    /// SkillID defaults to 0 like the other int fields, so a row without tag 6 reads back with
    /// SkillID 0.
    /// </summary>
    private int _SkillID;
    [ProtoMember(6, IsRequired = false, Name=@"SkillID", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int SkillID
    {
      get { return _SkillID; }
      set { _SkillID = value; }
    }
    private int _Introduce;
    [ProtoMember(7, IsRequired = false, Name=@"Introduce", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int Introduce
    {
      get { return _Introduce; }
      set { _Introduce = value; }
    }
    /// <summary>
    /// NameId uses tag 8 here but tag 21 in FortificationDefine. Each contract numbers its own
    /// fields independently.
    /// </summary>
    private int _NameId;
    [ProtoMember(8, IsRequired = false, Name=@"NameId", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int NameId
    {
      get { return _NameId; }
      set { _NameId = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// The container for the item table, with its list under tag 1.
  /// </summary>
  [Serializable, ProtoContract(Name=@"ItemInfoFile")]
  public class ItemInfoFile : IExtensible
  {
    public ItemInfoFile() {}
    
    /// <summary>
    /// The list is readonly and filled by appending. Row order is the order in the data.
    /// </summary>
    private readonly List<global::GameDef.ItemDefine> _ItemInfo = new List<global::GameDef.ItemDefine>();
    [ProtoMember(1, Name=@"ItemInfo", DataFormat = DataFormat.Default)]
    public List<global::GameDef.ItemDefine> ItemInfo
    {
      get { return _ItemInfo; }
    }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
namespace GameDef
{
  using System;
  using System.Collections.Generic;
  using ProtoBuf;

  /// <summary>
  /// One enemy wave entry. It appears only as an element of LevelDefine.EnemyGroupID and has no
  /// container type of its own.
  /// </summary>
  [Serializable, ProtoContract(Name=@"EnemyWaveDefine")]
  public class EnemyWaveDefine : IExtensible
  {
    public EnemyWaveDefine() {}
    
    /// <summary>
    /// LeftID and RightID are independent varint ints under tags 1 and 2. Either one reads back as
    /// 0 when absent.
    /// </summary>
    private int _LeftID;
    [ProtoMember(1, IsRequired = false, Name=@"LeftID", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int LeftID
    {
      get { return _LeftID; }
      set { _LeftID = value; }
    }
    private int _RightID;
    [ProtoMember(2, IsRequired = false, Name=@"RightID", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int RightID
    {
      get { return _RightID; }
      set { _RightID = value; }
    }
    /// <summary>
    /// Time is a fixed 32-bit float with key (3&lt;&lt;3)|5 = 29.
    /// </summary>
    private float _Time = default(float);
    [ProtoMember(3, IsRequired = false, Name=@"Time", DataFormat = DataFormat.FixedSize)]
    [System.ComponentModel.DefaultValueAttribute(default(float))]
    public float Time
    {
      get { return _Time; }
      set { _Time = value; }
    }
    /// <summary>
    /// Inside EnemyWaveDefine the simple name TimeSpan binds to this float property. Any use of
    /// System.TimeSpan in this class must therefore be fully qualified.
    /// </summary>
    private float _TimeSpan = default(float);
    [ProtoMember(4, IsRequired = false, Name=@"TimeSpan", DataFormat = DataFormat.FixedSize)]
    [System.ComponentModel.DefaultValueAttribute(default(float))]
    public float TimeSpan
    {
      get { return _TimeSpan; }
      set { _TimeSpan = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// A level row that nests a repeated list of enemy waves under tag 5 among its scalar fields.
  /// </summary>
  [Serializable, ProtoContract(Name=@"LevelDefine")]
  public class LevelDefine : IExtensible
  {
    public LevelDefine() {}
    
    private int _ID;
    [ProtoMember(1, IsRequired = false, Name=@"ID", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int ID
    {
      get { return _ID; }
      set { _ID = value; }
    }
    private string _Name = string.Empty;
    [ProtoMember(2, IsRequired = false, Name=@"Name", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute("")]
    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }
    /// <summary>
    /// CoinRewords is a varint int with a default of 0.
    /// </summary>
    private int _CoinRewords;
    [ProtoMember(3, IsRequired = false, Name=@"CoinRewords", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int CoinRewords
    {
      get { return _CoinRewords; }
      set { _CoinRewords = value; }
    }
    /// <summary>
    /// SpendHP defaults to 0, so a level that omits tag 4 reads back with 0.
    /// </summary>
    private int _SpendHP;
    [ProtoMember(4, IsRequired = false, Name=@"SpendHP", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int SpendHP
    {
      get { return _SpendHP; }
      set { _SpendHP = value; }
    }
    /// <summary>
    /// Each EnemyWaveDefine is written as a length-delimited sub-message with key (5&lt;&lt;3)|2 =
    /// 42. The list keeps the order of the waves in the data. Its place between scalar fields does
    /// not affect decoding.
    /// </summary>
    private readonly List<global::GameDef.EnemyWaveDefine> _EnemyGroupID = new List<global::GameDef.EnemyWaveDefine>();
    [ProtoMember(5, Name=@"EnemyGroupID", DataFormat = DataFormat.Default)]
    public List<global::GameDef.EnemyWaveDefine> EnemyGroupID
    {
      get { return _EnemyGroupID; }
    }
  
    /// <summary>
    /// BaseResourceNum is an int varint under tag 6, with 0 as its default.
    /// </summary>
    private int _BaseResourceNum;
    [ProtoMember(6, IsRequired = false, Name=@"BaseResourceNum", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int BaseResourceNum
    {
      get { return _BaseResourceNum; }
      set { _BaseResourceNum = value; }
    }
    /// <summary>
    /// LevelResource is a string under tag 7 that starts as "" when the data omits it.
    /// </summary>
    private string _LevelResource = string.Empty;
    [ProtoMember(7, IsRequired = false, Name=@"LevelResource", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute("")]
    public string LevelResource
    {
      get { return _LevelResource; }
      set { _LevelResource = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// The container for the level table, with LevelDefine rows under tag 1.
  /// </summary>
  [Serializable, ProtoContract(Name=@"LevelDefineFile")]
  public class LevelDefineFile : IExtensible
  {
    public LevelDefineFile() {}
    
    /// <summary>
    /// The list is readonly and filled by appending, like every container list in this document.
    /// </summary>
    private readonly List<global::GameDef.LevelDefine> _LevelInfo = new List<global::GameDef.LevelDefine>();
    [ProtoMember(1, Name=@"LevelInfo", DataFormat = DataFormat.Default)]
    public List<global::GameDef.LevelDefine> LevelInfo
    {
      get { return _LevelInfo; }
    }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
namespace GameDef
{
  using System;
  using System.Collections.Generic;
  using ProtoBuf;

  /// <summary>
  /// One localized text entry: an int ID and three language strings. Any language missing from the
  /// data reads back as "".
  /// </summary>
  [Serializable, ProtoContract(Name=@"LocalizationDefine")]
  public class LocalizationDefine : IExtensible
  {
    public LocalizationDefine() {}
    
    /// <summary>
    /// ID is a varint int. An ID of 0 is not written, so it cannot be told apart from a missing ID.
    /// </summary>
    private int _ID;
    [ProtoMember(1, IsRequired = false, Name=@"ID", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int ID
    {
      get { return _ID; }
      set { _ID = value; }
    }
    /// <summary>
    /// protobuf strings are UTF-8 on the wire, so characters outside ASCII take two to four bytes
    /// each.
    /// </summary>
    private string _ChineseSimplified = string.Empty;
    [ProtoMember(2, IsRequired = false, Name=@"ChineseSimplified", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute("")]
    public string ChineseSimplified
    {
      get { return _ChineseSimplified; }
      set { _ChineseSimplified = value; }
    }
    private string _ChineseTraditional = string.Empty;
    [ProtoMember(3, IsRequired = false, Name=@"ChineseTraditional", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute("")]
    public string ChineseTraditional
    {
      get { return _ChineseTraditional; }
      set { _ChineseTraditional = value; }
    }
    /// <summary>
    /// English uses tag 4 and the same length-delimited string encoding as the two Chinese fields.
    /// </summary>
    private string _English = string.Empty;
    [ProtoMember(4, IsRequired = false, Name=@"English", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute("")]
    public string English
    {
      get { return _English; }
      set { _English = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// The container for the localization table, with its rows under tag 1.
  /// </summary>
  [Serializable, ProtoContract(Name=@"LocalizationFile")]
  public class LocalizationFile : IExtensible
  {
    public LocalizationFile() {}
    
    /// <summary>
    /// The list is readonly and appended to on read. Duplicate IDs are kept as separate entries.
    /// </summary>
    private readonly List<global::GameDef.LocalizationDefine> _LocalizationInfo = new List<global::GameDef.LocalizationDefine>();
    [ProtoMember(1, Name=@"LocalizationInfo", DataFormat = DataFormat.Default)]
    public List<global::GameDef.LocalizationDefine> LocalizationInfo
    {
      get { return _LocalizationInfo; }
    }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
namespace GameDef
{
  using System;
  using System.Collections.Generic;
  using ProtoBuf;

  /// <summary>
  /// A role group row with an int ID, LeftID, RightID and Price, and the strings HeroName and
  /// Introduce.
  /// </summary>
  [Serializable, ProtoContract(Name=@"RoleGroupDefine")]
  public class RoleGroupDefine : IExtensible
  {
    public RoleGroupDefine() {}
    
    private int _ID;
    [ProtoMember(1, IsRequired = false, Name=@"ID", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int ID
    {
      get { return _ID; }
      set { _ID = value; }
    }
    /// <summary>
    /// HeroName is a length-delimited string under tag 2 with a default of "".
    /// </summary>
    private string _HeroName = string.Empty;
    [ProtoMember(2, IsRequired = false, Name=@"HeroName", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute("")]
    public string HeroName
    {
      get { return _HeroName; }
      set { _HeroName = value; }
    }
    private int _LeftID;
    [ProtoMember(3, IsRequired = false, Name=@"LeftID", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int LeftID
    {
      get { return _LeftID; }
      set { _LeftID = value; }
    }
    private int _RightID;
    [ProtoMember(4, IsRequired = false, Name=@"RightID", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int RightID
    {
      get { return _RightID; }
      set { _RightID = value; }
    }
    /// <summary>
    /// Price is a varint int under tag 5. A price of 0 is omitted on write.
    /// </summary>
    private int _Price;
    [ProtoMember(5, IsRequired = false, Name=@"Price", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int Price
    {
      get { return _Price; }
      set { _Price = value; }
    }
    /// <summary>
    /// Introduce is a string here, unlike the int fields of the same name in FortificationDefine
    /// and ItemDefine.
    /// </summary>
    private string _Introduce = string.Empty;
    [ProtoMember(6, IsRequired = false, Name=@"Introduce", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute("")]
    public string Introduce
    {
      get { return _Introduce; }
      set { _Introduce = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// The container for role group rows, with its list under tag 1.
  /// </summary>
  [Serializable, ProtoContract(Name=@"RoleGroupFile")]
  public class RoleGroupFile : IExtensible
  {
    public RoleGroupFile() {}
    
    /// <summary>
    /// The list is readonly and filled by appending during deserialization.
    /// </summary>
    private readonly List<global::GameDef.RoleGroupDefine> _RoleGroupInfo = new List<global::GameDef.RoleGroupDefine>();
    [ProtoMember(1, Name=@"RoleGroupInfo", DataFormat = DataFormat.Default)]
    public List<global::GameDef.RoleGroupDefine> RoleGroupInfo
    {
      get { return _RoleGroupInfo; }
    }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
namespace GameDef
{
  using System;
  using System.Collections.Generic;
  using ProtoBuf;

  /// <summary>
  /// A role row with an ID, a name, HP, a resource string and a skill ID under tags 1 to 5.
  /// </summary>
  [Serializable, ProtoContract(Name=@"RoleDefine")]
  public class RoleDefine : IExtensible
  {
    public RoleDefine() {}
    
    private int _ID;
    [ProtoMember(1, IsRequired = false, Name=@"ID", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int ID
    {
      get { return _ID; }
      set { _ID = value; }
    }
    private string _Name = string.Empty;
    [ProtoMember(2, IsRequired = false, Name=@"Name", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute("")]
    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }
    /// <summary>
    /// HP is a varint int here, under tag 3 instead of tag 7 as in FortificationDefine.
    /// </summary>
    private int _HP;
    [ProtoMember(3, IsRequired = false, Name=@"HP", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int HP
    {
      get { return _HP; }
      set { _HP = value; }
    }
    /// <summary>
    /// PlayerResource is a string under tag 4 that reads back as "" when absent.
    /// </summary>
    private string _PlayerResource = string.Empty;
    [ProtoMember(4, IsRequired = false, Name=@"PlayerResource", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValueAttribute("")]
    public string PlayerResource
    {
      get { return _PlayerResource; }
      set { _PlayerResource = value; }
    }
    /// <summary>
    /// SkillID defaults to 0, so a role without tag 5 reads back with SkillID 0.
    /// </summary>
    private int _SkillID;
    [ProtoMember(5, IsRequired = false, Name=@"SkillID", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValueAttribute(default(int))]
    public int SkillID
    {
      get { return _SkillID; }
      set { _SkillID = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// The container for role rows, with its list under tag 1.
  /// </summary>
  [Serializable, ProtoContract(Name=@"RoleInfoFile")]
  public class RoleInfoFile : IExtensible
  {
    public RoleInfoFile() {}
    
    /// <summary>
    /// The list is created once and only appended to. An empty table writes nothing.
    /// </summary>
    private readonly List<global::GameDef.RoleDefine> _RoleInfo = new List<global::GameDef.RoleDefine>();
    [ProtoMember(1, Name=@"RoleInfo", DataFormat = DataFormat.Default)]
    public List<global::GameDef.RoleDefine> RoleInfo
    {
      get { return _RoleInfo; }
    }
  
    private IExtension extensionObject;
    /// <summary>
    /// The same lazy extension-store accessor as in every other class here. It keeps fields with
    /// unknown tags for the next write.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
