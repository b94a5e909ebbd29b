/*
 * Describes the weapons offered in the shop, and the list that carries them, as protobuf-net
 * messages. ShopWeaponDefineFile wraps the rows in repeated field 1. Each ShopWeaponDefine holds
 * ints for ID, Price, Info, Name and Power, plus three image strings. Values equal to their
 * declared defaults are skipped on write and restored from the initializers on read. Unknown field
 * numbers go to IExtensible storage instead of being dropped.
 */
namespace GameDef
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ShopWeaponDefine")]
  public class ShopWeaponDefine : global::ProtoBuf.IExtensible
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

    // 武器icon
    private string _Icon = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string Icon
    {
      get { return _Icon; }
      set { _Icon = value; }
    }

    // 购买武器的价格
    private int _Price = default(int);
    /// <summary>
    /// Price uses key 0x18 and then the varint, so a price of 50 costs two bytes, 18 32. A negative
    /// price would be sign-extended to a ten-byte varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int Price
    {
      get { return _Price; }
      set { _Price = value; }
    }

    // 武器介绍
    private int _Info = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Info", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int Info
    {
      get { return _Info; }
      set { _Info = value; }
    }

    // 武器名称
    private int _Name = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int Name
    {
      get { return _Name; }
      set { _Name = value; }
    }

    // 武器攻击力
    private int _Power = default(int);
    /// <summary>
    /// Power 1000 needs two varint bytes, 0xE8 0x07, after key 0x30.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"Power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int Power
    {
      get { return _Power; }
      set { _Power = value; }
    }

    // 位置表示
    private string _LeftIcon = "";
    /// <summary>
    /// LeftIcon and RightIcon are separate fields, 7 and 8; swapping their numbers swaps the images
    /// on load.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"LeftIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string LeftIcon
    {
      get { return _LeftIcon; }
      set { _LeftIcon = value; }
    }

    // 位置表示
    private string _RightIcon = "";
    /// <summary>
    /// LeftIcon is keyed 0x3A and RightIcon 0x42, and both are length-prefixed UTF-8. Assigning
    /// null replaces the "" initializer, so readers would then get null instead of an empty string.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"RightIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string RightIcon
    {
      get { return _RightIcon; }
      set { _RightIcon = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// The shared helper creates the store for undeclared fields only on request, so rows without
    /// such fields keep extensionObject null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

    
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ShopWeaponDefineFile")]
  public class ShopWeaponDefineFile : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The list has no setter, so rows are added to this instance in the order they appear in the
    /// data. An empty list writes no bytes at all. Each row goes under key 0x0A, prefixed by its
    /// byte length.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GameDef.ShopWeaponDefine> _ShopWeaponInfo = new global::System.Collections.Generic.List<GameDef.ShopWeaponDefine>();
    [global::ProtoBuf.ProtoMember(1, Name=@"ShopWeaponInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GameDef.ShopWeaponDefine> ShopWeaponInfo
    {
      get { return _ShopWeaponInfo; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
