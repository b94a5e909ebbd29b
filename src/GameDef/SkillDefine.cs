/*
 * Holds skill tuning data as protobuf-net messages, with SkillInfoFile repeating SkillDefine rows
 * in field 1. Ints are written as varints and floats as fixed four-byte values, so each float
 * member costs five bytes when present. The skill type is an enum member whose initializer and
 * declared default are both FullScreenEnemy. That value is therefore left off the wire, and it is
 * also what an absent field reads as. Zero numbers and the empty Name are omitted the same way,
 * and undeclared fields are kept through IExtensible.
 */
namespace GameDef
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SkillDefine")]
  public class SkillDefine : global::ProtoBuf.IExtensible
  {

    // id
    private int _ID = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int ID
    {
      get { return _ID; }
      set { _ID = value; }
    }

    // 技能名字
    private string _Name = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }

    // 技能效果的生效时间
    private float _EffectiveTime = default(float);
    /// <summary>
    /// FixedSize uses wire type 5. The key is (3&lt;&lt;3)|5 = 0x1D, followed by the four
    /// little-endian bytes of the IEEE value, whatever its magnitude.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"EffectiveTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValueAttribute(default(float))]
    public float EffectiveTime
    {
      get { return _EffectiveTime; }
      set { _EffectiveTime = value; }
    }

    // 技能冷却时间
    private float _ColdTime = default(float);
    /// <summary>
    /// ColdTime is keyed 0x25. A value of 0 is not written and reads back as 0, and nothing in this
    /// class checks the range of any time value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"ColdTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValueAttribute(default(float))]
    public float ColdTime
    {
      get { return _ColdTime; }
      set { _ColdTime = value; }
    }

    // 技能消耗资源数量
    private int _SpendResourceNum = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"SpendResourceNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int SpendResourceNum
    {
      get { return _SpendResourceNum; }
      set { _SpendResourceNum = value; }
    }

    // 技能消耗金币数量
    private int _SpendCoinNum = default(int);
    /// <summary>
    /// SpendCoinNum uses key 0x30. A cost of 120 fits in one varint byte (0x78), while 200 needs
    /// two (0xC8 0x01).
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"SpendCoinNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int SpendCoinNum
    {
      get { return _SpendCoinNum; }
      set { _SpendCoinNum = value; }
    }

    // 技能攻击力
    private int _AttackPower = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"AttackPower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int AttackPower
    {
      get { return _AttackPower; }
      set { _AttackPower = value; }
    }

    // 技能攻击速度
    private float _AttackSpeed = default(float);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"AttackSpeed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValueAttribute(default(float))]
    public float AttackSpeed
    {
      get { return _AttackSpeed; }
      set { _AttackSpeed = value; }
    }

    // 技能攻击范围
    private int _AttackRange = default(int);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"AttackRange", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int AttackRange
    {
      get { return _AttackRange; }
      set { _AttackRange = value; }
    }

    // 技能建造速度倍速
    private float _BuildSpeed = default(float);
    /// <summary>
    /// A speed multiplier; an absent value reads as 0, not 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"BuildSpeed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValueAttribute(default(float))]
    public float BuildSpeed
    {
      get { return _BuildSpeed; }
      set { _BuildSpeed = value; }
    }

    // 技能类型
    private SkillType _skillType = SkillType.FullScreenEnemy;
    /// <summary>
    /// The enum is written as its numeric value under key 0x58. Renumbering SkillType members
    /// changes what stored rows decode to. A row whose type equals FullScreenEnemy carries no field
    /// 11 at all.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"skillType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(SkillType.FullScreenEnemy)]
    public SkillType skillType
    {
      get { return _skillType; }
      set { _skillType = value; }
    }

    // 减速百分比
    private float _ReduceSpeedByPercent = default(float);
    /// <summary>
    /// ReduceSpeedByPercent (key 0x65) and HurtByPercent (key 0x6D) are plain floats. No range or
    /// scale is enforced here, and 0 is omitted like the other defaults.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"ReduceSpeedByPercent", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValueAttribute(default(float))]
    public float ReduceSpeedByPercent
    {
      get { return _ReduceSpeedByPercent; }
      set { _ReduceSpeedByPercent = value; }
    }

    // 扣血大小比例
    private float _HurtByPercent = default(float);
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"HurtByPercent", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValueAttribute(default(float))]
    public float HurtByPercent
    {
      get { return _HurtByPercent; }
      set { _HurtByPercent = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Returns the lazily created store for fields this contract does not declare; without
    /// createIfMissing it does not allocate one.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

    
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SkillInfoFile")]
  public class SkillInfoFile : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The list is readonly and getter-only, so deserializing appends SkillDefine rows to this
    /// instance in wire order. An empty list produces zero bytes, and nothing here checks that IDs
    /// are unique.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GameDef.SkillDefine> _SkillInfo = new global::System.Collections.Generic.List<GameDef.SkillDefine>();
    [global::ProtoBuf.ProtoMember(1, Name=@"SkillInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GameDef.SkillDefine> SkillInfo
    {
      get { return _SkillInfo; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
