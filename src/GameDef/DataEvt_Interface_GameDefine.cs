/*
 * Declares protobuf-net message contracts for client game configuration. ClientConfig is the root
 * message and holds sixteen optional nested table messages. CoinDefineFile and EnemyGroupFile wrap
 * repeated lists of CoinDefine and EnemyGroupDefine rows. protobuf-net reads and writes all of
 * these through the ProtoContract and ProtoMember attributes, and matches members by tag number
 * rather than by property name. Each class keeps its own extension object, so fields the contract
 * does not know are held on read and written back out again.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace GameDef
{
    /// <summary>
    /// Every member is an optional nested message that defaults to null, and a null member is
    /// simply not written, so code reading a deserialized config must check each table for null
    /// before using it.
    /// </summary>
    [Serializable, ProtoContract(Name=@"ClientConfig")]
    public class ClientConfig : IExtensible
    {
        private FortificationFile _Fortification;
        /// <summary>
        /// Tags 1 to 16 identify these fields on the wire. Changing or reusing a number breaks
        /// reading of data written under the old numbering, while renaming a property does not,
        /// since members are matched by number.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"Fortification", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public FortificationFile Fortification
        {
            get { return _Fortification; }
            set { _Fortification = value; }
        }
        private EnemyInfoFile _EnemyInfo;
        [ProtoMember(2, IsRequired = false, Name=@"EnemyInfo", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public EnemyInfoFile EnemyInfo
        {
            get { return _EnemyInfo; }
            set { _EnemyInfo = value; }
        }
        private RoleInfoFile _RoleInfo;
        [ProtoMember(3, IsRequired = false, Name=@"RoleInfo", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public RoleInfoFile RoleInfo
        {
            get { return _RoleInfo; }
            set { _RoleInfo = value; }
        }
        private SkillInfoFile _SkillInfo;
        [ProtoMember(4, IsRequired = false, Name=@"SkillInfo", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public SkillInfoFile SkillInfo
        {
            get { return _SkillInfo; }
            set { _SkillInfo = value; }
        }
        private ItemInfoFile _ItemInfo;
        [ProtoMember(5, IsRequired = false, Name=@"ItemInfo", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ItemInfoFile ItemInfo
        {
            get { return _ItemInfo; }
            set { _ItemInfo = value; }
        }
        private EnemyGroupFile _EnemyGroupInfo;
        [ProtoMember(6, IsRequired = false, Name=@"EnemyGroupInfo", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public EnemyGroupFile EnemyGroupInfo
        {
            get { return _EnemyGroupInfo; }
            set { _EnemyGroupInfo = value; }
        }
        private LevelDefineFile _LevelInfo;
        [ProtoMember(7, IsRequired = false, Name=@"LevelInfo", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public LevelDefineFile LevelInfo
        {
            get { return _LevelInfo; }
            set { _LevelInfo = value; }
        }
        private RoleGroupFile _RoleGroupInfo;
        [ProtoMember(8, IsRequired = false, Name=@"RoleGroupInfo", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public RoleGroupFile RoleGroupInfo
        {
            get { return _RoleGroupInfo; }
            set { _RoleGroupInfo = value; }
        }
        private CoinDefineFile _CoinInfo;
        [ProtoMember(9, IsRequired = false, Name=@"CoinInfo", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CoinDefineFile CoinInfo
        {
            get { return _CoinInfo; }
            set { _CoinInfo = value; }
        }
        private VIPInfoFile _VIPInfo;
        [ProtoMember(10, IsRequired = false, Name=@"VIPInfo", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public VIPInfoFile VIPInfo
        {
            get { return _VIPInfo; }
            set { _VIPInfo = value; }
        }
        private WeaponGroupFile _WeaponGroupInfo;
        [ProtoMember(11, IsRequired = false, Name=@"WeaponGroupInfo", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public WeaponGroupFile WeaponGroupInfo
        {
            get { return _WeaponGroupInfo; }
            set { _WeaponGroupInfo = value; }
        }
        private WeaponInfoFile _WeaponInfo;
        [ProtoMember(12, IsRequired = false, Name=@"WeaponInfo", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public WeaponInfoFile WeaponInfo
        {
            get { return _WeaponInfo; }
            set { _WeaponInfo = value; }
        }
        private LocalizationFile _LocalizationInfo;
        [ProtoMember(13, IsRequired = false, Name=@"LocalizationInfo", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public LocalizationFile LocalizationInfo
        {
            get { return _LocalizationInfo; }
            set { _LocalizationInfo = value; }
        }
        private WeaponSeriesFile _WeaponSeriesInfo;
        [ProtoMember(14, IsRequired = false, Name=@"WeaponSeriesInfo", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public WeaponSeriesFile WeaponSeriesInfo
        {
            get { return _WeaponSeriesInfo; }
            set { _WeaponSeriesInfo = value; }
        }
        private ShopWeaponDefineFile _ShopWeaponInfo;
        [ProtoMember(15, IsRequired = false, Name=@"ShopWeaponInfo", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ShopWeaponDefineFile ShopWeaponInfo
        {
            get { return _ShopWeaponInfo; }
            set { _ShopWeaponInfo = value; }
        }
        private ShopBombDefineFile _ShopBombInfo;
        [ProtoMember(16, IsRequired = false, Name=@"ShopBombInfo", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ShopBombDefineFile ShopBombInfo
        {
            get { return _ShopBombInfo; }
            set { _ShopBombInfo = value; }
        }
        private IExtension extensionObject;
        /// <summary>
        /// Gives protobuf-net the per-instance store for unrecognised fields, which is created only
        /// when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One coin table row. All four fields are optional, and because of the DefaultValue attributes
    /// a zero int or an empty Icon is left out of the output and reads back as that same default.
    /// </summary>
    [Serializable, ProtoContract(Name=@"CoinDefine")]
    public class CoinDefine : IExtensible
    {
        private int _ID;
        /// <summary>
        /// TwosComplement writes the int as a plain varint: a small non-negative ID takes one or
        /// two bytes, but a negative value such as -1 is sign-extended and takes ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"ID", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        /// <summary>
        /// Initialised to string.Empty to match the DefaultValue of "", so a row with no icon is
        /// not serialized, and a row read without field 2 still gives "" instead of null.
        /// </summary>
        private string _Icon = string.Empty;
        [ProtoMember(2, IsRequired = false, Name=@"Icon", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Icon
        {
            get { return _Icon; }
            set { _Icon = value; }
        }
        private int _Num;
        [ProtoMember(3, IsRequired = false, Name=@"Num", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int Num
        {
            get { return _Num; }
            set { _Num = value; }
        }
        private int _Price;
        [ProtoMember(4, IsRequired = false, Name=@"Price", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int Price
        {
            get { return _Price; }
            set { _Price = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"CoinDefineFile")]
    public class CoinDefineFile : IExtensible
    {
        /// <summary>
        /// The list is created once and exposed through a get-only property. protobuf-net adds
        /// decoded items to this existing list, so deserializing into an instance that already has
        /// rows appends to them rather than replacing them.
        /// </summary>
        private readonly List<global::GameDef.CoinDefine> _CoinInfo = new List<global::GameDef.CoinDefine>();
        [ProtoMember(1, Name=@"CoinInfo", DataFormat = DataFormat.Default)]
        public List<global::GameDef.CoinDefine> CoinInfo
        {
            get { return _CoinInfo; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    [Serializable, ProtoContract(Name=@"EnemyGroupDefine")]
    public class EnemyGroupDefine : IExtensible
    {
        private int _ID;
        [ProtoMember(1, IsRequired = false, Name=@"ID", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        /// <summary>
        /// Holds one group's enemy IDs in order, and duplicates are kept as written. No packing
        /// option is set, so each ID is written as its own field-2 entry.
        /// </summary>
        private readonly List<int> _EnemyID = new List<int>();
        [ProtoMember(2, Name=@"EnemyID", DataFormat = DataFormat.TwosComplement)]
        public List<int> EnemyID
        {
            get { return _EnemyID; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"EnemyGroupFile")]
    public class EnemyGroupFile : IExtensible
    {
        /// <summary>
        /// Follows the same get-only list pattern as CoinInfo: callers get the list owned by the
        /// file object, so clearing it or adding to it changes the file's contents directly.
        /// </summary>
        private readonly List<global::GameDef.EnemyGroupDefine> _EnemyGroupInfo = new List<global::GameDef.EnemyGroupDefine>();
        [ProtoMember(1, Name=@"EnemyGroupInfo", DataFormat = DataFormat.Default)]
        public List<global::GameDef.EnemyGroupDefine> EnemyGroupInfo
        {
            get { return _EnemyGroupInfo; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
