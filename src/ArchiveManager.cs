using UnityEngine;
using System;
using System.IO;
using ProtoBuf;
using ArchiveDef;

/// <summary>
/// 存档系统,用protobuf序列化工具
/// </summary>
public class ArchiveManager
{
    private ArchiveManager(){
    }
	
	private Archive CurArchive_ = null;
	
	/// <summary>
	/// One save file per product name, kept under persistentDataPath.
	/// </summary>
	private readonly string ArchiveFileName_ = Path.Combine(Application.persistentDataPath, Application.productName + ".sav");

	public static readonly ArchiveManager Instance = new ArchiveManager();
	
	

    /// <summary>
    /// 初始化存档系统
    /// </summary>
    public void InitArchiveSystem()
    {
        // With no file yet, a fresh archive is created and written at once.
        if (File.Exists(ArchiveFileName_))
        {
            LoadArchive();
        }
        else
        {
            InitDefaultArchive();
        }
    }
	
    /// <summary>
    /// 初始化默认存档
    /// </summary>
    public void InitDefaultArchive()
    {
        CurArchive_ = new Archive();
        CurArchive_.UniqueKey = SystemInfo.deviceUniqueIdentifier;
		
        SaveArchive();
    }

    /// <summary>
    /// 强制重新加载存档
    /// </summary>
    public void ReloadArchive()
    {
        LoadArchive();
    }

    /// <summary>
    /// 加载存档
    /// </summary>
    private void LoadArchive()
    {
        // The read sits outside the try, so I/O errors reach the caller instead of triggering a
        // rebuild.
        byte[] buffer = File.ReadAllBytes(ArchiveFileName_);
        MemoryStream stream = new MemoryStream(buffer);

        try
        {
            CurArchive_ = Serializer.Deserialize<Archive>(stream);
            // A file stamped with another device (or with no key) loses all its records and is
            // saved again under this device's key.
            if (CurArchive_.UniqueKey != SystemInfo.deviceUniqueIdentifier)
            {
                CurArchive_.UniqueKey = SystemInfo.deviceUniqueIdentifier;
                ClearAllArchiveData();
            }
        }
        catch
        {
            Debug.LogError("Deserizalize Archive Error, Rebuild!");
            // Any deserialization failure replaces the file with a fresh default archive.
            InitDefaultArchive();
        }
        stream.Close();
    }

    /// <summary>
    /// 保存存档
    /// </summary>
    public void SaveArchive()
    {
        MemoryStream msm = new MemoryStream();
        // Serializing to memory before opening the file means a serialization error leaves the
        // previous file untouched.
        ProtoBuf.Meta.RuntimeTypeModel.Default.Serialize(msm, CurArchive_);
        byte[] buffer = msm.ToArray();
        // FileMode.Create truncates the file, so every save rewrites the whole archive.
        using (FileStream fs = File.Open(ArchiveFileName_, FileMode.Create))
        {
            fs.Position = 0;
            fs.Write(buffer, 0, buffer.Length);
        }
        msm.Close();
    }

    /// <summary>
    /// 获取存档记录数
    /// </summary>
    /// <returns>存档记录数</returns>
    public int GetArchiveDataCount()
    {
        return CurArchive_.DataList.Count;
    }
	
    /// <summary>
    /// 获取存档记录
    /// </summary>
    /// <param name="index">存档记录索引，默认第一次</param>
    /// <returns>存档记录</returns>
    public ArchiveData GetArchiveData(int index = 0)
    {
        // An index at or past the end returns null; a negative index throws.
        if (index < CurArchive_.DataList.Count)
        {
            return CurArchive_.DataList[index];
        }
        return null;
    }


    /// <summary>
    /// 添加存档记录
    /// </summary>
    /// <param name="data">存档记录</param>
    public void AddArchiveData(ArchiveData data)
    {
        CurArchive_.DataList.Add(data);
        SaveArchive();
    }

    /// <summary>
    /// 修改存档记录
    /// </summary>
    /// <param name="data">存档记录</param>
    /// <param name="index">修改的存档记录，默认为第一次</param>
    public void UpdateArchiveData(ArchiveData data, int index = 0)
    {
        // The index must already exist, because this replaces a record and never appends one.
        CurArchive_.DataList[index] = data;
        SaveArchive();
    }

    /// <summary>
    /// 清除所有存档记录
    /// </summary>
    public void ClearAllArchiveData()
    {
        CurArchive_.DataList.Clear();
        SaveArchive();
    }
}
