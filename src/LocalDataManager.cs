/*
 * Stores each serializable type in its own file under Local as AES-encrypted JsonUtility JSON. The
 * file name is a 16-character MD5 of the type name. Load decrypts and parses the file. A good read
 * is also copied to a backup file; a failed read falls back to that backup and then to new T().
 * Save writes only the main file, so the backup holds the last successful load.
 */
using NETCore.Encrypt;
using System;
using UnityEngine;

using static UnityEngine.Debug;

/// <summary>
/// 负责本地文件存储
/// </summary>
public class LocalDataManager
{
    private const string key_32 = "AES_KEY_PLACEHOLDER_32_CHARS____";
    private const string iv_16 = "AES_IV_PLACEHLD_";

    private static string GetFileLocalPath<T>()
    {
        // Type.Name leaves out the namespace, so two types with the same short name share one
        // file.
        var fileName = EncryptProvider.Md5(typeof(T).Name, MD5Length.L16);
        var path = $"{"Local"}/{fileName}";
        // With the path "Local/<hash>", this creates the Local directory.
        FileManager.CreateRelativePath(path.Substring(0, path.LastIndexOf('/')));
        return path;
    }

    private static string GetFileBackupPath<T>()
    {
        var fileName = EncryptProvider.Md5(typeof(T).Name + "_BackUp", MD5Length.L16);
        var path = $"{"Local"}/{fileName}";
        FileManager.CreateRelativePath(path.Substring(0, path.LastIndexOf('/')));
        return path;
    }

    public static T Load<T>() where T : new()
    {
        string filePath = GetFileLocalPath<T>();
        string file = FileManager.ReadFile(filePath);
        //若没存档数据 则初始化默认内容
        if (string.IsNullOrEmpty(file))
            return new T();

        var data = default(T);
        var decrypt = Decrypt(file);
        // Malformed text throws ArgumentException; it counts as a damaged save like empty text.
        try
        {
            data = JsonUtility.FromJson<T>(decrypt);
        }
        catch (ArgumentException)
        {
        }
        if (data == null)
        {
            Log($"存档损坏 {filePath} , 原内容{file}, 翻译内容 {decrypt}");
            data = LoadBackups<T>();
            if (data == null)
            {
                Log($"未能成功读取备份存档 {filePath}");
                return new T();
            }
        }
        else
        {
            // Refreshes the backup from the decrypted text that has just parsed correctly;
            // SaveBackUp encrypts it again.
            SaveBackUp<T>(decrypt);
        }
        return data;
    }

    public static bool Save<T>(T save)
    {
        var json = JsonUtility.ToJson(save);
        json = Encrypt(json);
        return FileManager.WriteFile(GetFileLocalPath<T>(), json);
    }
    private static T LoadBackups<T>()
    {
        var filePath = GetFileBackupPath<T>();
        var file = FileManager.ReadFile(filePath);
        var decrypt = Decrypt(file);
        try
        {
            return JsonUtility.FromJson<T>(decrypt);
        }
        catch (ArgumentException)
        {
            return default(T);
        }
    }

    static bool SaveBackUp<T>(string decrypt)
    {
        var json = Encrypt(decrypt);
        return FileManager.WriteFile(GetFileBackupPath<T>(), json);
    }

    /// <summary>
    /// An empty input is returned unchanged; a failure logs the error and returns an empty string,
    /// which Load treats like a missing save.
    /// </summary>
    private static string Encrypt(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            Log("Encrypt can not be empty");
            return value;
        }
        var toWrite = "";
        try
        {
            toWrite = EncryptProvider.AESEncrypt(value, key_32, iv_16);
        }
        catch (Exception e)
        {
            LogError(e);
        }

        return toWrite;
    }

    private static string Decrypt(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            Log("Decrypt can not be empty");
            return value;
        }
        var toWrite = "";
        try
        {
            toWrite = EncryptProvider.AESDecrypt(value, key_32, iv_16);
        }
        catch (Exception e)
        {
            LogError(e);
        }

        return toWrite;
    }
}
