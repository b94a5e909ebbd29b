/// <summary>
/// Game enumerations. Gender sits outside any namespace and has no serialization attributes. The
/// GameDef kinds of enemy, fortification, shop item and skill each carry protobuf-net contract
/// attributes, which fix the name and number each member uses when serialized.
/// </summary>
public enum Gender
{
	UNKNOW = 0,
	MALE = 1,
	FEMALE = 2
}

namespace GameDef
{
	using ProtoBuf;

	/// <summary>
	/// The ProtoEnum Value is the number written for a member, so renumbering a member changes how
	/// already stored or sent data decodes.
	/// </summary>
	[ProtoContract(Name = @"EnemyType")]
	public enum EnemyType
	{
		
		[ProtoEnum(Name = @"Army", Value = 0)]
		Army = 0,
		
		[ProtoEnum(Name = @"AirForce", Value = 1)]
		AirForce = 1,
	}
	
	[ProtoContract(Name = @"FortificationType")]
	public enum FortificationType
	{
		
		/// <summary>
		/// None sits at zero, the value an enum field takes when it is left unset.
		/// </summary>
		[ProtoEnum(Name = @"None", Value = 0)]
		None = 0,
		
		[ProtoEnum(Name = @"Building", Value = 1)]
		Building = 1,
		
		[ProtoEnum(Name = @"Peg", Value = 2)]
		Peg = 2,
		
		[ProtoEnum(Name = @"Stone", Value = 3)]
		Stone = 3,
		
		[ProtoEnum(Name = @"Seaweed", Value = 4)]
		Seaweed = 4,
	}
	
	[ProtoContract(Name = @"ShopType")]
	public enum ShopType
	{
		[ProtoEnum(Name = @"Coin", Value = 0)]
		Coin = 0,
		
		[ProtoEnum(Name = @"Weapon", Value = 1)]
		Weapon = 1,

		[ProtoEnum(Name = @"Bomb", Value = 2)]
		Bomb = 2,
		
		[ProtoEnum(Name = @"AD", Value = 3)]
		AD = 3,
	}
	
	[ProtoContract(Name = @"SkillType")]
	public enum SkillType
	{
		[ProtoEnum(Name = @"FullScreenEnemy", Value = 0)]
		FullScreenEnemy = 0,

		[ProtoEnum(Name = @"Rage", Value = 1)]
		Rage = 1,
	
		[ProtoEnum(Name = @"Grapeshot", Value = 2)]
		Grapeshot = 2,
	
		[ProtoEnum(Name = @"ReduceSpeed", Value = 3)]
		ReduceSpeed = 3,
	
		[ProtoEnum(Name = @"Dot", Value = 4)]
		Dot = 4,

		[ProtoEnum(Name = @"GiveMoney", Value = 5)]
		GiveMoney = 5,
	}
}
