/*
 * Defines the protobuf-net contracts for shop bomb rows and for the container that carries a list
 * of them. ShopBombDefineFile is the root message: its field 1 repeats, and each element is one
 * ShopBombDefine written as a length-prefixed embedded message. Every scalar member is optional
 * and has a declared default. A value equal to its default is left off the wire and reads back as
 * that default. Field numbers that neither class declares are kept through IExtensible.
 */
namespace GameDef
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ShopBombDefine")]
  public class ShopBombDefine : global::ProtoBuf.IExtensible
  {

    // 炸弹id
    private int _ID = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int ID
    {
      get { return _ID; }
      set { _ID = value; }
    }

    // 炸弹icon 
    private string _Icon = "";
    /// <summary>
    /// Icon is written as length-prefixed UTF-8 under key 0x12. An empty Icon matches the default
    /// and is not written, so empty and missing read back the same.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string Icon
    {
      get { return _Icon; }
      set { _Icon = value; }
    }

    // 拥有炸弹的数量
    private int _Num = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int Num
    {
      get { return _Num; }
      set { _Num = value; }
    }

    // 购买炸弹的价格
    private int _Price = default(int);
    /// <summary>
    /// Price 300 is written as key 0x20 followed by 0xAC 0x02, the two seven-bit groups of the
    /// varint. A price of 0 equals the default and is omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int Price
    {
      get { return _Price; }
      set { _Price = value; }
    }

    // 炸弹介绍
    private int _Info = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"Info", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int Info
    {
      get { return _Info; }
      set { _Info = value; }
    }

    // 炸弹名字
    private int _Name = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int Name
    {
      get { return _Name; }
      set { _Name = value; }
    }

    // 额外分享介绍
    private int _ExtraIntroduce = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"ExtraIntroduce", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int ExtraIntroduce
    {
      get { return _ExtraIntroduce; }
      set { _ExtraIntroduce = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// The serializer calls this. The shared helper creates storage for undeclared fields only when
    /// createIfMissing is true, so extensionObject stays null for data that has none.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

    
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ShopBombDefineFile")]
  public class ShopBombDefineFile : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The list is readonly and its property has no setter, so reading data adds rows to this
    /// instance. Reading into a file that already holds rows appends to them, and nothing here
    /// rejects duplicate IDs.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GameDef.ShopBombDefine> _ShopBombInfo = new global::System.Collections.Generic.List<GameDef.ShopBombDefine>();
    [global::ProtoBuf.ProtoMember(1, Name=@"ShopBombInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GameDef.ShopBombDefine> ShopBombInfo
    {
      get { return _ShopBombInfo; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
