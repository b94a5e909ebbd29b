/*
 * Defines VIP tier rows and the items each tier grants, as protobuf-net messages. VIPInfoFile
 * repeats VIPDefine in field 1, and each VIPDefine embeds a repeated list of GiftItem messages in
 * its own field 5, so gifts sit two levels deep in the file. Scalars equal to their defaults are
 * omitted and read back as those defaults. Unknown fields are carried by IExtensible on each of
 * the three classes.
 */
namespace GameDef
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GiftItem")]
  public class GiftItem : global::ProtoBuf.IExtensible
  {

    // 物品id
    private int _ID = default(int);
    /// <summary>
    /// A GiftItem with ID 3 and Num 2 encodes to 08 03 10 02. Inside a VIPDefine it becomes 2A 04
    /// 08 03 10 02: the 0x2A key and a 4-byte length wrapped around it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int ID
    {
      get { return _ID; }
      set { _ID = value; }
    }

    // 物品数量
    private int _Num = default(int);
    /// <summary>
    /// A Num of 0 equals the default and is not written, so a gift with zero count looks on the
    /// wire like one that has no Num.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int Num
    {
      get { return _Num; }
      set { _Num = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

    
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"VIPDefine")]
  public class VIPDefine : global::ProtoBuf.IExtensible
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

    // Vip等级
    private int _Level = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int Level
    {
      get { return _Level; }
      set { _Level = value; }
    }

    // Vip等级需要充值的金额钻石
    private int _AllRechargeCoinNum = default(int);
    /// <summary>
    /// The total recharge needed for the level; nothing here enforces that it rises with Level.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"AllRechargeCoinNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int AllRechargeCoinNum
    {
      get { return _AllRechargeCoinNum; }
      set { _AllRechargeCoinNum = value; }
    }

    // Vip属性加成
    private float _PropertyAdd = default(float);
    /// <summary>
    /// PropertyAdd is a fixed four-byte float under key 0x25, omitted when it is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"PropertyAdd", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValueAttribute(default(float))]
    public float PropertyAdd
    {
      get { return _PropertyAdd; }
      set { _PropertyAdd = value; }
    }

    // vip 附带的礼品
    private readonly global::System.Collections.Generic.List<GameDef.GiftItem> _GiftItems = new global::System.Collections.Generic.List<GameDef.GiftItem>();
    /// <summary>
    /// The list is readonly with no setter, so reading adds gifts in wire order. Repeated messages
    /// are not packed, so each gift carries its own 0x2A key, and an empty list writes nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"GiftItems", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GameDef.GiftItem> GiftItems
    {
      get { return _GiftItems; }
    }

    // vip带钻石
    private int _GiftCoin = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"GiftCoin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int GiftCoin
    {
      get { return _GiftCoin; }
      set { _GiftCoin = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// The store for undeclared fields is created by the shared helper only when createIfMissing is
    /// true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

    
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"VIPInfoFile")]
  public class VIPInfoFile : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Rows keep the order in which they were written. Nothing here sorts them by Level or rejects
    /// two rows with the same ID, and reading into a populated instance appends to its rows.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GameDef.VIPDefine> _VIPInfo = new global::System.Collections.Generic.List<GameDef.VIPDefine>();
    [global::ProtoBuf.ProtoMember(1, Name=@"VIPInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GameDef.VIPDefine> VIPInfo
    {
      get { return _VIPInfo; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
