/*
 * Declares weapon stat rows and their list container for protobuf-net, with WeaponInfoFile
 * repeating WeaponDefine in field 1. WeaponDefine numbers its members 1 to 4 and 6 to 8, with none
 * at 5. Any field 5 found in data is therefore kept in the IExtensible store rather than read into
 * a property. Values equal to their defaults are omitted on write and read back from the
 * initializers.
 */
namespace GameDef
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WeaponDefine")]
  public class WeaponDefine : global::ProtoBuf.IExtensible
  {

    // 编号
    private int _ID = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int ID
    {
      get { return _ID; }
      set { _ID = value; }
    }

    // 武器名称
    private string _Name = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }

    // 武器攻击力
    private int _AttackPower = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"AttackPower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int AttackPower
    {
      get { return _AttackPower; }
      set { _AttackPower = value; }
    }

    // 攻击范围
    private float _AttackRange = default(float);
    /// <summary>
    /// Here AttackRange is a float written as key 0x25 plus four bytes. SkillDefine.AttackRange, by
    /// contrast, is an int varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"AttackRange", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValueAttribute(default(float))]
    public float AttackRange
    {
      get { return _AttackRange; }
      set { _AttackRange = value; }
    }

    // 攻击频次
    private float _AttackFrequency = default(float);
    /// <summary>
    /// AttackFrequency uses key (6&lt;&lt;3)|5 = 0x35. A frequency of 0 is the default and is left
    /// off the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"AttackFrequency", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValueAttribute(default(float))]
    public float AttackFrequency
    {
      get { return _AttackFrequency; }
      set { _AttackFrequency = value; }
    }

    // 资源
    private string _WeaponResource = "";
    /// <summary>
    /// WeaponResource uses key 0x3A followed by length-prefixed UTF-8, so a 10-byte value costs 12
    /// bytes in total.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"WeaponResource", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string WeaponResource
    {
      get { return _WeaponResource; }
      set { _WeaponResource = value; }
    }

    // 技能ID
    private int _SkillID = default(int);
    /// <summary>
    /// A SkillID of 0 is the default and is not written. Nothing in this class checks the value
    /// against SkillDefine IDs.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"SkillID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int SkillID
    {
      get { return _SkillID; }
      set { _SkillID = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Data under undeclared numbers, such as field 5, lands in the store this helper creates on
    /// demand.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

    
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WeaponInfoFile")]
  public class WeaponInfoFile : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The list is getter-only and readonly, so rows are appended to this instance in wire order.
    /// An empty list serializes to nothing, and duplicate IDs are kept as they are.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GameDef.WeaponDefine> _WeaponInfo = new global::System.Collections.Generic.List<GameDef.WeaponDefine>();
    [global::ProtoBuf.ProtoMember(1, Name=@"WeaponInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GameDef.WeaponDefine> WeaponInfo
    {
      get { return _WeaponInfo; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
