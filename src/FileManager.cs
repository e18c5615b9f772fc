using System;
using System.IO;
using UnityEngine;

/// <summary>
/// File access with paths relative to Application.persistentDataPath.
/// </summary>
public static class FileManager
{
    private static string GetFullPath(string relativePath)
    {
        return Path.Combine(Application.persistentDataPath, relativePath);
    }

    public static void CreateRelativePath(string relativePath)
    {
        Directory.CreateDirectory(GetFullPath(relativePath));
    }

    /// <summary>
    /// A missing file gives null.
    /// </summary>
    public static string ReadFile(string relativePath)
    {
        string path = GetFullPath(relativePath);
        if (!File.Exists(path))
        {
            return null;
        }
        return File.ReadAllText(path);
    }

    /// <summary>
    /// Returns false, after logging, when the file cannot be written.
    /// </summary>
    public static bool WriteFile(string relativePath, string content)
    {
        try
        {
            File.WriteAllText(GetFullPath(relativePath), content);
            return true;
        }
        catch (Exception e)
        {
            Debug.LogError(e);
            return false;
        }
    }
}
