/*
 * Reads one protobuf-serialized config file from StreamingAssets and indexes each of its tables
 * into a static dictionary, so the rest of the game can look up definitions by ID. LoadDataConfig
 * is a coroutine: it animates the progress bar for WaitLoadTime seconds, waits for the download,
 * then hands the bytes to AnalyzeProtobufferData, which fills the dictionaries and passes
 * localization entries on to LocalizationManager. The lookups are meant to be used only after that
 * coroutine has finished; before then every dictionary is empty and Rage is null. Loading must run
 * once, because a second run would hit Dictionary.Add on keys that already exist and throw.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using GameDef;
using ProtoBuf;
using UnityEngine;

public static class GlobalConfig{
	/// <summary>
	/// Seconds the progress bar takes to go from 0 to 1. With 0.5, a frame 0.25 s after the start
	/// shows 0.5.
	/// </summary>
	const float WaitLoadTime = 0.5f;

	#region Instance
	/// <summary>
	/// Holds the last skill of SkillType.Rage in the skill table, since a later match overwrites an
	/// earlier one. It stays null if the table has none.
	/// </summary>
	public static SkillDefine Rage;
	static Dictionary<int, RoleDefine> Roles = new Dictionary<int, RoleDefine>();
	static Dictionary<int, FortificationDefine> Fortifications = new Dictionary<int, FortificationDefine>();
	static Dictionary<int, EnemyDefine> Enemys = new Dictionary<int, EnemyDefine>();
	static Dictionary<int, EnemyGroupDefine> EnemyGroup = new Dictionary<int, EnemyGroupDefine>();
	static Dictionary<int, LevelDefine> Levels = new Dictionary<int, LevelDefine>();
	static Dictionary<int, SkillDefine> Skills = new Dictionary<int, SkillDefine>();
	static Dictionary<int, ItemDefine> Items = new Dictionary<int, ItemDefine>();
	static Dictionary<int, RoleGroupDefine> RoleGroups = new Dictionary<int, RoleGroupDefine>();
	static Dictionary<int, CoinDefine> Coins = new Dictionary<int, CoinDefine>();

	/// <summary>
	/// Unlike the other tables, this one is keyed by VIPDefine.Level rather than by ID.
	/// </summary>
	static Dictionary<int, VIPDefine> VipDefines = new Dictionary<int, VIPDefine>();
	static Dictionary<int, WeaponGroupDefine> WeaponGroupDefines = new Dictionary<int, WeaponGroupDefine>();
	static Dictionary<int, WeaponSeriesDefine> WeaponSeriesDefines = new Dictionary<int, WeaponSeriesDefine>();
	static Dictionary<int, WeaponDefine> WeaponDefines = new Dictionary<int, WeaponDefine>();
	static Dictionary<int, ShopWeaponDefine> ShopWeaponDefines = new Dictionary<int, ShopWeaponDefine>();
	static Dictionary<int, ShopBombDefine> ShopBombDefines = new Dictionary<int, ShopBombDefine> ();
	#endregion

	#region Config load and get method
	public static IEnumerator LoadDataConfig(){
		string filePath = "file://" + Application.streamingAssetsPath;
		if(Application.isMobilePlatform && Application.platform == RuntimePlatform.Android)
			filePath = Application.streamingAssetsPath;
		// The using block disposes the request on every exit, including the early yield break on
		// error.
		using (WWW www = new WWW(filePath + "/config.bytes")) {
			float startTime = Time.time;
			float endTime = startTime + WaitLoadTime;
			// Progress here depends on elapsed time, not on bytes received. The ratio is (now -
			// start) / WaitLoadTime, and the download keeps running in the background while it
			// climbs, one frame per yield.
			while((Time.time - startTime) / (endTime - startTime) < 1)
			{
				Global.Instance.ShowProgress((Time.time - startTime) / (endTime - startTime));
				yield return null;
			}
			
			// Suspends until the download completes, which may be immediate if it already finished
			// during the progress animation.
			yield return www;
			Global.Instance.ShowProgress(1);
			// On failure the error is only logged and nothing is parsed, so every table stays
			// empty and each lookup returns null.
			if(!string.IsNullOrEmpty(www.error)){
				Debug.Log(www.error);
				yield break;
			}
			AnalyzeProtobufferData(www.bytes);
		}
	}

	/// <summary>
	/// Deserializes the whole ClientConfig, then copies each table into its dictionary in a fixed
	/// order. A duplicate key in any table makes Add throw, which leaves the earlier tables filled
	/// and the later ones empty.
	/// </summary>
	static void AnalyzeProtobufferData(byte[] bytes){
		#region InitDefineFile
		MemoryStream stream = new MemoryStream(bytes);
		ClientConfig config = Serializer.Deserialize<ClientConfig>(stream);

		#region RoleInfo
		RoleInfoFile roleInfoFile = config.RoleInfo;
		for (int i = 0; i < roleInfoFile.RoleInfo.Count; i++) {
			Roles.Add(roleInfoFile.RoleInfo[i].ID, roleInfoFile.RoleInfo[i]);
		}
		#endregion
		#region FortificationInfo
		FortificationFile fortificationInfo = config.Fortification;
		for (int i = 0; i < fortificationInfo.Fortification.Count; i++) {
			Fortifications.Add (fortificationInfo.Fortification [i].ID, fortificationInfo.Fortification [i]);
		}
		#endregion
		#region EnemyInfo
		EnemyInfoFile enemyInfo = config.EnemyInfo;
		for (int i = 0; i < enemyInfo.EnemyInfo.Count; i++) {
			Enemys.Add(enemyInfo.EnemyInfo[i].ID, enemyInfo.EnemyInfo[i]);
		}
		#endregion
		#region EnemyGroupInfo
		EnemyGroupFile enemyGroupInfo = config.EnemyGroupInfo;
		for (int i = 0; i < enemyGroupInfo.EnemyGroupInfo.Count; i++) {
			EnemyGroup.Add (enemyGroupInfo.EnemyGroupInfo [i].ID, enemyGroupInfo.EnemyGroupInfo [i]);
		}
		#endregion
		#region MapInfo
		LevelDefineFile levelInfo = config.LevelInfo;
		for (int i = 0; i < levelInfo.LevelInfo.Count; i++) {
			Levels.Add(levelInfo.LevelInfo[i].ID, levelInfo.LevelInfo[i]);
		}
		#endregion
		#region SkillInfo
		SkillInfoFile skillInfo = config.SkillInfo;
		for (int i = 0; i < skillInfo.SkillInfo.Count; i++) {
			Skills.Add(skillInfo.SkillInfo[i].ID, skillInfo.SkillInfo[i]);
			// Because of the overwrite here, with several Rage skills the one nearest the end of
			// the list wins.
			if(skillInfo.SkillInfo[i].skillType == SkillType.Rage){
				Rage = skillInfo.SkillInfo[i];	
			}
		}
		#endregion
		#region ItemInfo
		ItemInfoFile itemInfo = config.ItemInfo;
		for (int i = 0; i < itemInfo.ItemInfo.Count; i++) {
			Items.Add (itemInfo.ItemInfo[i].ID, itemInfo.ItemInfo[i]); 
		}
		#endregion
		#region RoleGroups
		RoleGroupFile roleGroupInfo = config.RoleGroupInfo;
		for (int i = 0; i < roleGroupInfo.RoleGroupInfo.Count; i++) {
			RoleGroups.Add (roleGroupInfo.RoleGroupInfo [i].ID, roleGroupInfo.RoleGroupInfo[i]);
		}
		#endregion
		#region CoinInfo
		CoinDefineFile coinInfo = config.CoinInfo;
		for (int i = 0; i < coinInfo.CoinInfo.Count; i++) {
			Coins.Add (coinInfo.CoinInfo [i].ID, coinInfo.CoinInfo [i]);
		}
		#endregion
		#region VIPInfo
		VIPInfoFile vipInfo = config.VIPInfo;
		for (int i = 0; i < vipInfo.VIPInfo.Count; i++) {
			// Two VIP entries with the same Level would make this Add throw.
			VipDefines.Add(vipInfo.VIPInfo[i].Level, vipInfo.VIPInfo[i]);
		}
		#endregion
		#region WeaponGroupInfo
		WeaponGroupFile weaponGroupInfo = config.WeaponGroupInfo;
		for (int i = 0; i < weaponGroupInfo.WeaponGroupInfo.Count; i++) {
			WeaponGroupDefines.Add(weaponGroupInfo.WeaponGroupInfo[i].ID, weaponGroupInfo.WeaponGroupInfo[i]);
		}
		#endregion
		#region WeaponSeriesInfo
		WeaponSeriesFile weaponSeriesInfo = config.WeaponSeriesInfo;
		for (int i = 0; i < weaponSeriesInfo.WeaponSeriesInfo.Count; i++) {
			WeaponSeriesDefines.Add(weaponSeriesInfo.WeaponSeriesInfo[i].ID, weaponSeriesInfo.WeaponSeriesInfo[i]);
		}
		#endregion
		#region WeaponInfo
		WeaponInfoFile weaponInfo = config.WeaponInfo;
		for (int i = 0; i < weaponInfo.WeaponInfo.Count; i++) {
			WeaponDefines.Add(weaponInfo.WeaponInfo[i].ID, weaponInfo.WeaponInfo[i]);
		}
		#endregion
		#region LocalizationFile
		LocalizationFile localizationFile = config.LocalizationInfo;
		for(int i = 0;i < localizationFile.LocalizationInfo.Count;i++){
			// Localization entries are not stored in this class. Each one is passed to
			// LocalizationManager in list order.
			LocalizationManager.Instance.AddLocalizationDefie (localizationFile.LocalizationInfo [i]);
		}
		#endregion
		#region ShopBombInfo
		ShopBombDefineFile bombFile = config.ShopBombInfo;
		for(int i = 0;i<bombFile.ShopBombInfo.Count;i++){
			ShopBombDefines.Add(bombFile.ShopBombInfo[i].ID,bombFile.ShopBombInfo[i]);
		}
		#endregion
		#region ShopWeaponInfo
		ShopWeaponDefineFile shopWeapon = config.ShopWeaponInfo;
		for(int i = 0;i<shopWeapon.ShopWeaponInfo.Count;i++){
			ShopWeaponDefines.Add(shopWeapon.ShopWeaponInfo[i].ID,shopWeapon.ShopWeaponInfo[i]);
		}
		#endregion
		#endregion
	}

	/// <summary>
	/// Returns the live dictionary, not a copy, so callers that add or remove entries change what
	/// every other lookup sees.
	/// </summary>
	public static Dictionary<int,FortificationDefine> GetProtoFortifications()
	{
		return Fortifications;
	}
	/// <summary>
	/// Unknown IDs give null rather than an exception. Every ById getter below follows this same
	/// ContainsKey-then-index pattern.
	/// </summary>
	public static RoleDefine GetProtoRoleById(int id)
	{
		if(!Roles.ContainsKey(id))
			return null;
		return Roles[id];
	}

	public static Dictionary<int, RoleDefine> GetProtoRoles()
	{
		return Roles;
	}

	public static EnemyDefine GetProtoEnemyById(int id)
	{
		if(!Enemys.ContainsKey(id))
			return null;
		return Enemys[id];
	}

	public static EnemyGroupDefine GetProtoEnemyGroupById(int id)
	{
		if (!EnemyGroup.ContainsKey (id))
						return null;
		return EnemyGroup [id];
	}

	public static LevelDefine GetProtoLevelById(int id)
	{
		if(!Levels.ContainsKey(id))
			return null;
		return Levels[id];
	}

	public static SkillDefine GetProtoSkillById(int id)
	{
		if(!Skills.ContainsKey(id))
			return null;
		return Skills[id];
	}

	public static FortificationDefine GetProtoFortificationById(int id)
	{
		if(!Fortifications.ContainsKey(id))
			return null;
		return Fortifications[id];
	}

	/// <summary>
	/// Scans every fortification linearly instead of using a key. If several entries share a type
	/// and level, the one returned is whichever the dictionary enumerates first. Returns null when
	/// none match.
	/// </summary>
	public static FortificationDefine GetProtoFortificationByTypeAndLevel(FortificationType type,int level){
		foreach (KeyValuePair<int, FortificationDefine> item in Fortifications) {
			if(item.Value.Type == type && item.Value.Level == level)
				return item.Value;
		}
		return null;
	}

	public static ItemDefine GetProtoItemById(int id)
	{
		if(!Items.ContainsKey(id))
			return null;
		return Items[id];
	}

	public static Dictionary<int, ItemDefine> GetProtoItems()
	{
		return Items;
	}

	/// <summary>
	/// Counts entries, not the highest level ID, so gaps in the IDs make the two differ.
	/// </summary>
	public static int GetLevelCount()
	{
		return Levels.Count;
	}

	public static RoleGroupDefine GetProtoRoleGroupByID(int id){
		if (!RoleGroups.ContainsKey (id))
			return null;
		return RoleGroups [id];
	}

	public static Dictionary<int,RoleGroupDefine> GetProtoRoleGroups (){
		return RoleGroups;
	}

	#region Coin
	/// <summary>
	/// Like the other dictionary getters, this exposes the shared live instance.
	/// </summary>
	public static Dictionary<int, CoinDefine> GetProtoCoins(){
		return Coins;
	}

	public static CoinDefine GetProtoCoinById(int id){
		if (!Coins.ContainsKey (id))
			return null;
		return Coins [id];
	}
	#endregion

	#region VIP
	public static Dictionary<int,VIPDefine> GetVipInfos ()
	{
		return VipDefines;
	}

	/// <summary>
	/// Performs the same lookup on Coins as GetProtoCoinById, differing only in the casing of its
	/// name.
	/// </summary>
	public static CoinDefine GetProtoCoinByID(int id)
	{
		if(!Coins.ContainsKey(id))
			return null;
		return Coins[id];
	}

	/// <summary>
	/// The dictionary is keyed by Level, so this scan finds the same entry a direct key lookup
	/// would, or null if that level is absent.
	/// </summary>
	public static VIPDefine GetProtoVipInfoByLevel (int Level)
	{
		foreach (KeyValuePair<int, VIPDefine> item in VipDefines) {
			if(item.Value.Level == Level)
				return item.Value;
		}
		return null;
	}
	#endregion

	#region WeaponGroup
	/// <summary>
	/// Returns null for an unknown weapon group ID.
	/// </summary>
	public static WeaponGroupDefine GetProtoWeaponGroupDefineById (int id)
	{
		if (!WeaponGroupDefines.ContainsKey (id))
						return null;
		return WeaponGroupDefines [id];
	}

	public static Dictionary<int,WeaponGroupDefine> GetProtoWeaponGroupDefine (){
		return WeaponGroupDefines;
	}
	#endregion

	#region WeaponSeries
	/// <summary>
	/// Returns null for an unknown series ID. GetWeaponSeries below returns the whole live table.
	/// </summary>
	public static WeaponSeriesDefine GetProtoWeaponSeriesDefineById (int id)
	{
		if (!WeaponSeriesDefines.ContainsKey (id))
						return null;
		return WeaponSeriesDefines [id];
	}

	public static Dictionary<int,WeaponSeriesDefine> GetWeaponSeries (){
		return WeaponSeriesDefines;
	}
	#endregion

	#region Weapon
	/// <summary>
	/// Returns null for an unknown weapon ID.
	/// </summary>
	public static WeaponDefine GetProtoWeaponDefineById(int id){
		if (!WeaponDefines.ContainsKey (id))
			return null;
		return WeaponDefines [id];
	}

	public static Dictionary<int,WeaponDefine> GetProtoWeaponDefine(){
		return WeaponDefines;
	}
	#endregion

	#region ShopWeapon
	/// <summary>
	/// Returns the live shop-weapon table, keyed by ShopWeaponDefine.ID.
	/// </summary>
	public static Dictionary<int,ShopWeaponDefine> GetShopWeaponInfosByProto()
	{
		return ShopWeaponDefines;
	}

	public static ShopWeaponDefine GetShopWeaponDefineByID(int id)
	{
		if(!ShopWeaponDefines.ContainsKey(id))
			return null;
		return ShopWeaponDefines[id];
	}
	#endregion

	#region ShopBomb
	/// <summary>
	/// Returns the live shop-bomb table. Note that these bombs were loaded before the shop weapons,
	/// but the two tables are independent of each other.
	/// </summary>
	public static Dictionary<int,ShopBombDefine> GetShopBombsInfosByProto(){
		return ShopBombDefines;
	}

	/// <summary>
	/// Returns null for an unknown shop bomb ID, and always null if the config failed to load.
	/// </summary>
	public static ShopBombDefine GetShopBombDefineByID(int id)
	{
		if(!ShopBombDefines.ContainsKey(id))
			return null;
		return ShopBombDefines[id];
	}

	#endregion
	#endregion
}
