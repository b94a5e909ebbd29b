/*
 * Defines weapon group rows and their list container as protobuf-net messages. WeaponGroupFile
 * repeats WeaponGroupDefine in field 1. Each group refers to its two weapons through the ints
 * LeftID and RightID rather than embedding them. Fields 1 through 8 are all optional: values equal
 * to their declared defaults are skipped when writing and come back as those defaults when
 * reading. Undeclared fields are held through IExtensible.
 */
namespace GameDef
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WeaponGroupDefine")]
  public class WeaponGroupDefine : global::ProtoBuf.IExtensible
  {

    // 武器组id
    private int _ID = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int ID
    {
      get { return _ID; }
      set { _ID = value; }
    }

    /// <summary>
    /// Name is a string, while NameId below holds a separate int id.
    /// </summary>
    private string _Name = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }

    // 左侧武器id
    private int _LeftID = default(int);
    /// <summary>
    /// LeftID is keyed 0x18 and RightID 0x20. They are plain ints that this class never checks
    /// against any weapon list. A side left at 0 is not written, so an unset side and an ID of 0
    /// look the same.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"LeftID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int LeftID
    {
      get { return _LeftID; }
      set { _LeftID = value; }
    }

    // 右侧武器id
    private int _RightID = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"RightID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int RightID
    {
      get { return _RightID; }
      set { _RightID = value; }
    }

    // 武器组价格
    private int _Price = default(int);
    /// <summary>
    /// Price 1500 is written as key 0x28 followed by 0xDC 0x0B: 1500 &amp; 127 = 92 with the
    /// continuation bit set, then 1500 &gt;&gt; 7 = 11.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"Price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int Price
    {
      get { return _Price; }
      set { _Price = value; }
    }

    // 武器组介绍
    private int _Introduce = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"Introduce", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int Introduce
    {
      get { return _Introduce; }
      set { _Introduce = value; }
    }

    // 名字id
    private int _NameId = default(int);
    /// <summary>
    /// NameId is a varint under key 0x38 and is independent of the string Name at field 2.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"NameId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int NameId
    {
      get { return _NameId; }
      set { _NameId = value; }
    }
    /// <summary>
    /// Power is field 8; it reads as 0 when absent.
    /// </summary>
    private int _Power = default(int);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"Power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int Power
    {
      get { return _Power; }
      set { _Power = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// The shared helper allocates the store for unknown fields only when createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

    
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WeaponGroupFile")]
  public class WeaponGroupFile : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// There is no setter, so the serializer fills this readonly list in wire order. Reading into
    /// an instance that already holds groups appends to them, and nothing here rejects duplicate
    /// IDs.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GameDef.WeaponGroupDefine> _WeaponGroupInfo = new global::System.Collections.Generic.List<GameDef.WeaponGroupDefine>();
    [global::ProtoBuf.ProtoMember(1, Name=@"WeaponGroupInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GameDef.WeaponGroupDefine> WeaponGroupInfo
    {
      get { return _WeaponGroupInfo; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
