/*
 * Caches one material per MaterialType, made on first request from a shader found by name:
 * UIDefault uses UI/Default, and any other type uses Custom/ followed by its enum name. Init must
 * run before GetMaterial because it creates the cache.
 */
using System.Collections.Generic;
using UnityEngine;
public class MaterialManager : Singleton<MaterialManager>
{
    Dictionary<MaterialType, Material> m_MatDic;

    public void Init()
    {
        m_MatDic = new Dictionary<MaterialType, Material>();
    }

    public Material GetMaterial(MaterialType matType)
    {
        if (!m_MatDic.ContainsKey(matType))
        {
            m_MatDic.Add(matType, new Material(Shader.Find(GetMaterialPath(matType))));
        }
        return m_MatDic[matType];
    }

    private string GetMaterialPath(MaterialType matType)
    {
        if (matType == MaterialType.UIDefault)
        {
            return "UI/Default";
        }

        return "Custom/" + matType.ToString();
    }
}
