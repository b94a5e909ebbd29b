/*
 * Defines weapon series rows and their list container for protobuf-net, with WeaponSeriesFile
 * repeating WeaponSeriesDefine in field 1. Each series lists the weapon groups it contains as a
 * repeated int field of group IDs. Scalars equal to their defaults are left off the wire and read
 * back as those defaults. Unknown fields go to IExtensible storage.
 */
namespace GameDef
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WeaponSeriesDefine")]
  public class WeaponSeriesDefine : global::ProtoBuf.IExtensible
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

    // 武器系列名
    private string _Name = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }

    // 名字id
    private int _NameId = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"NameId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int NameId
    {
      get { return _NameId; }
      set { _NameId = value; }
    }

    // 组
    private int _Group = default(int);
    /// <summary>
    /// Group is a varint under key 0x20 and is omitted when it is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Group", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int Group
    {
      get { return _Group; }
      set { _Group = value; }
    }

    // 解锁关卡
    private int _UnLockLevel = default(int);
    /// <summary>
    /// The unlock stage; 0 when absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"UnLockLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int UnLockLevel
    {
      get { return _UnLockLevel; }
      set { _UnLockLevel = value; }
    }

    // 武器组ID
    private readonly global::System.Collections.Generic.List<int> _WeaponGroupID = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// The field is not packed, so each ID carries its own 0x30 key: [7, 300] encodes as 30 07 30
    /// AC 02, five bytes. The readonly list is filled by adding in wire order, and duplicate IDs
    /// are kept.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, Name=@"WeaponGroupID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> WeaponGroupID
    {
      get { return _WeaponGroupID; }
    }

    // 描述ID
    private int _Introduce = default(int);
    /// <summary>
    /// Introduce is field 7 even though it is declared after the list at 6. Field numbers, not
    /// declaration order, decide each key, here 0x38.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"Introduce", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int Introduce
    {
      get { return _Introduce; }
      set { _Introduce = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

    
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WeaponSeriesFile")]
  public class WeaponSeriesFile : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This getter-only list receives rows in wire order, and an empty list writes no bytes.
    /// Nothing here checks that series IDs are unique.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GameDef.WeaponSeriesDefine> _WeaponSeriesInfo = new global::System.Collections.Generic.List<GameDef.WeaponSeriesDefine>();
    [global::ProtoBuf.ProtoMember(1, Name=@"WeaponSeriesInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GameDef.WeaponSeriesDefine> WeaponSeriesInfo
    {
      get { return _WeaponSeriesInfo; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Returns the lazily created store that keeps fields this contract does not declare.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
