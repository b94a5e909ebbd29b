/*
 * Data contracts read and written by protobuf-net: EnemyDefine holds the stats of one enemy kind,
 * and EnemyInfoFile wraps a repeated list of them. Each ProtoMember number is the wire tag, so
 * changing one breaks existing data, while renaming a property does not. Ints use the
 * TwosComplement varint format and floats the 4-byte FixedSize format. Both classes implement
 * IExtensible, so fields with unknown tags are kept and written back out.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Common;

namespace GameDef
{
	/// <summary>
	/// One enemy kind; BuildService.BeStriken reads EnemyType (AirForce skips buildings) and
	/// AttackPower (the damage dealt).
	/// </summary>
	[Serializable, ProtoContract(Name=@"EnemyDefine")]
	public class EnemyDefine : IExtensible
	{
		public EnemyDefine() {}
		
		private int _ID;
		/// <summary>
		/// protobuf-net does not write a value equal to its DefaultValue, so an ID of 0 is left out
		/// of the data and reads back as the field's initial 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue((int)0)]
		public int ID
		{
			get { return _ID; }
			set { _ID = value; }
		}

		private EnemyType _EnemyType;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"EnemyType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(EnemyType.Army)]
		public EnemyType EnemyType
		{
			get { return _EnemyType; }
			set { _EnemyType = value; }
		}

		private int _HP;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"HP", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue((int)0)]
		public int HP
		{
			get { return _HP; }
			set { _HP = value; }
		}

		private int _AttackPower;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"AttackPower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue((int)0)]
		public int AttackPower
		{
			get { return _AttackPower; }
			set { _AttackPower = value; }
		}

		private float _AttackRange;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"AttackRange", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float AttackRange
		{
			get { return _AttackRange; }
			set { _AttackRange = value; }
		}

		private float _AttackFrequency;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"AttackFrequency", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float AttackFrequency
		{
			get { return _AttackFrequency; }
			set { _AttackFrequency = value; }
		}

		private float _MoveSpeed;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"MoveSpeed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float MoveSpeed
		{
			get { return _MoveSpeed; }
			set { _MoveSpeed = value; }
		}

		private int _GetResourceNum;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"GetResourceNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue((int)0)]
		public int GetResourceNum
		{
			get { return _GetResourceNum; }
			set { _GetResourceNum = value; }
		}

		private int _SkillID;
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"SkillID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue((int)0)]
		public int SkillID
		{
			get { return _SkillID; }
			set { _SkillID = value; }
		}

		/// <summary>
		/// Strings start empty, so a message that omits them reads back empty rather than null; an
		/// empty value matches DefaultValue and is not written.
		/// </summary>
		private string _EnemyResourceID = string.Empty;
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"EnemyResourceID", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string EnemyResourceID
		{
			get { return _EnemyResourceID; }
			set { _EnemyResourceID = value; }
		}

		private string _EnemyName = string.Empty;
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"EnemyName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string EnemyName
		{
			get { return _EnemyName; }
			set { _EnemyName = value; }
		}
		/// <summary>
		/// Holds fields whose tags this class does not declare; it is created only when
		/// GetExtensionObject is called with createIfMissing set to true.
		/// </summary>
		private IExtension extensionObject;
		global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Container for a whole enemy table; tag 1 repeats once per enemy.
	/// </summary>
	[Serializable, ProtoContract(Name=@"EnemyInfoFile")]
	public class EnemyInfoFile : IExtensible
	{
		public EnemyInfoFile() {}
		
		/// <summary>
		/// Read-only with no setter: protobuf-net adds decoded items into this existing list, and a
		/// new instance starts empty.
		/// </summary>
		private readonly List<EnemyDefine> _EnemyInfo = new List<EnemyDefine>();
		[global::ProtoBuf.ProtoMember(1, Name=@"EnemyInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<EnemyDefine> EnemyInfo
		{
			get { return _EnemyInfo; }
		}
		private IExtension extensionObject;
		global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
