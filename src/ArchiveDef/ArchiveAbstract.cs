/*
 * Declares the protobuf-net contracts for the save file: an Archive carries a device key and a
 * list of ArchiveData records, and each ArchiveData holds one player's scalar progress fields plus
 * lists of ItemData pairs and integer ids. Every property is backed by a private field, and the
 * ProtoMember numbers, not the names, identify a value on the wire, so existing save files read
 * back correctly only while those numbers and their types stay the same. Each class implements
 * IExtensible, so fields it does not recognise are kept in an extension object and written out
 * again on the next save.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ArchiveDef
{
    [Serializable, ProtoContract(Name = @"ItemData")]
    public class ItemData : IExtensible
    {
        private int _ItemId;
        /// <summary>
        /// TwosComplement writes the int as a plain varint, and with DefaultValue(0) a zero value
        /// is left off the wire and reads back as the backing field's initial 0, so a backing
        /// field's initial value must stay equal to its declared default.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"ItemId", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int ItemId
        {
            get { return _ItemId; }
            set { _ItemId = value; }
        }

        private int _ItemNum;
        [System.ComponentModel.DefaultValue(default(int))]
        [ProtoMember(2, IsRequired = false, Name=@"ItemNum", DataFormat = DataFormat.TwosComplement)]
        public int ItemNum
        {
            get { return _ItemNum; }
            set { _ItemNum = value; }
        }
        /// <summary>
        /// Holds unknown fields met while reading; Extensible creates it only when asked with
        /// createIfMissing set.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// One saved progress record; PlayerSys keeps a reference to the archive's first record, edits
    /// it in place and then asks ArchiveManager to save.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ArchiveData")]
    public class ArchiveData : IExtensible
    {
        private int _MaxLevel;
        [System.ComponentModel.DefaultValue(default(int))]
        [ProtoMember(1, IsRequired = false, Name=@"MaxLevel", DataFormat = DataFormat.TwosComplement)]
        public int MaxLevel
        {
            get { return _MaxLevel; }
            set { _MaxLevel = value; }
        }

        private int _NowPhysical;
        [System.ComponentModel.DefaultValue(default(int))]
        [ProtoMember(2, IsRequired = false, Name=@"NowPhysical", DataFormat = DataFormat.TwosComplement)]
        public int NowPhysical
        {
            get { return _NowPhysical; }
            set { _NowPhysical = value; }
        }

        /// <summary>
        /// Holds a DateTime tick count: PlayerSys stamps DateTime.Now.Ticks here when energy is
        /// spent and later subtracts it from the current ticks to measure recovery time.
        /// </summary>
        private long _TimeTick;
        [ProtoMember(3, IsRequired = false, Name = @"TimeTick", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(long))]
        public long TimeTick
        {
            get { return _TimeTick; }
            set { _TimeTick = value; }
        }

        /// <summary>
        /// RoleLockStatus, WeaponLockStatus and GuideStatus are single ints that PlayerSys tests
        /// with Utility.CompareBinary and updates with Utility.AddBinary, one id at a time, rather
        /// than lists of ids.
        /// </summary>
        private int _RoleLockStatus;
        [System.ComponentModel.DefaultValue(default(int))]
        [ProtoMember(4, IsRequired = false, Name=@"RoleLockStatus", DataFormat = DataFormat.TwosComplement)]
        public int RoleLockStatus
        {
            get { return _RoleLockStatus; }
            set { _RoleLockStatus = value; }
        }

        private int _NowRoleGroupId;
        [System.ComponentModel.DefaultValue(default(int))]
        [ProtoMember(5, IsRequired = false, Name=@"NowRoleGroupId", DataFormat = DataFormat.TwosComplement)]
        public int NowRoleGroupId
        {
            get { return _NowRoleGroupId; }
            set { _NowRoleGroupId = value; }
        }

        private int _WeaponLockStatus;
        [ProtoMember(6, IsRequired = false, Name = @"WeaponLockStatus", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int WeaponLockStatus
        {
            get { return _WeaponLockStatus; }
            set { _WeaponLockStatus = value; }
        }

        private int _NowWeaponGroupId;
        [System.ComponentModel.DefaultValue(default(int))]
        [ProtoMember(7, IsRequired = false, Name=@"NowWeaponGroupId", DataFormat = DataFormat.TwosComplement)]
        public int NowWeaponGroupId
        {
            get { return _NowWeaponGroupId; }
            set { _NowWeaponGroupId = value; }
        }

        private int _Gold;
        [System.ComponentModel.DefaultValue(default(int))]
        [ProtoMember(8, IsRequired = false, Name=@"Gold", DataFormat = DataFormat.TwosComplement)]
        public int Gold
        {
            get { return _Gold; }
            set { _Gold = value; }
        }
        /// <summary>
        /// Get-only list: protobuf-net fills this existing instance while reading instead of
        /// assigning a new one, so the list is never null.
        /// </summary>
        private readonly List<global::ArchiveDef.ItemData> _Items = new List<global::ArchiveDef.ItemData>();
        [ProtoMember(9, Name = @"Items", DataFormat = DataFormat.Default)]
        public List<global::ArchiveDef.ItemData> Items
        {
            get { return _Items; }
        }

        /// <summary>
        /// Fortification definition ids; PlayerSys adds one only when no id of that type is present
        /// and keeps the list sorted by fortification type.
        /// </summary>
        private readonly List<int> _Pakage = new List<int>();
        [ProtoMember(10, Name = @"Pakage", DataFormat = DataFormat.TwosComplement)]
        public List<int> Pakage
        {
            get { return _Pakage; }
        }

        /// <summary>
        /// Starts false here and for any file lacking tag 11, while PlayerSys sets it true on a
        /// freshly created record.
        /// </summary>
        private bool _IsPlayMusic = default(bool);
        [System.ComponentModel.DefaultValue(default(bool))]
        [ProtoMember(11, IsRequired = false, Name=@"IsPlayMusic", DataFormat = DataFormat.Default)]
        public bool IsPlayMusic
        {
            get { return _IsPlayMusic; }
            set { _IsPlayMusic = value; }
        }

        private int _GuideStatus;
        [System.ComponentModel.DefaultValue(default(int))]
        [ProtoMember(12, IsRequired = false, Name=@"GuideStatus", DataFormat = DataFormat.TwosComplement)]
        public int GuideStatus
        {
            get { return _GuideStatus; }
            set { _GuideStatus = value; }
        }

        private int _AllRechargeCoin;
        [System.ComponentModel.DefaultValue(default(int))]
        [ProtoMember(13, IsRequired = false, Name=@"AllRechargeCoin", DataFormat = DataFormat.TwosComplement)]
        public int AllRechargeCoin
        {
            get { return _AllRechargeCoin; }
            set { _AllRechargeCoin = value; }
        }

        private int _VIPLevel;
        [System.ComponentModel.DefaultValue(default(int))]
        [ProtoMember(14, IsRequired = false, Name=@"VIPLevel", DataFormat = DataFormat.TwosComplement)]
        public int VIPLevel
        {
            get { return _VIPLevel; }
            set { _VIPLevel = value; }
        }

        /// <summary>
        /// Stores a UnityEngine.SystemLanguage cast to int; PlayerSys casts it back in its
        /// CurLanguage property.
        /// </summary>
        private int _CurLanguage;
        [System.ComponentModel.DefaultValue(default(int))]
        [ProtoMember(15, IsRequired = false, Name=@"CurLanguage", DataFormat = DataFormat.TwosComplement)]
        public int CurLanguage
        {
            get { return _CurLanguage; }
            set { _CurLanguage = value; }
        }
        private readonly List<int> _UnLockWeaponSeriesList = new List<int>();
        [ProtoMember(16, Name = @"UnLockWeaponSeriesList", DataFormat = DataFormat.TwosComplement)]
        public List<int> UnLockWeaponSeriesList
        {
            get { return _UnLockWeaponSeriesList; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Root message that ArchiveManager writes to and reads from the .sav file.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Archive")]
    public class Archive : IExtensible
    {
        /// <summary>
        /// Compared with SystemInfo.deviceUniqueIdentifier on load, where a mismatch makes
        /// ArchiveManager drop every record; starts as string.Empty to match its DefaultValue, so
        /// an omitted key reads back the same.
        /// </summary>
        private string _UniqueKey = string.Empty;
        [ProtoMember(1, IsRequired = false, Name=@"UniqueKey", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string UniqueKey
        {
            get { return _UniqueKey; }
            set { _UniqueKey = value; }
        }
        /// <summary>
        /// ArchiveManager uses index 0 as the default record for reads and updates; while the list
        /// is empty, GetArchiveData returns null.
        /// </summary>
        private readonly List<global::ArchiveDef.ArchiveData> _DataList = new List<global::ArchiveDef.ArchiveData>();
        [ProtoMember(2, Name = @"DataList", DataFormat = DataFormat.Default)]
        public List<global::ArchiveDef.ArchiveData> DataList
        {
            get { return _DataList; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
