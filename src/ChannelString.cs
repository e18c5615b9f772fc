using UnityEngine;

using System;
using System.Text.RegularExpressions;

/// <summary>
/// 根据BundleIdentifier加载不同的配置信息
/// 渠道数据共享
/// 每加一个渠道，记得写上数据配置啊ｑｑ
/// 能生成sdk的都应当有独立包名
/// 如果没查到包名 ，一律读默认
/// </summary>

public class ChannelString
{
    /// <summary>
    /// 提取渠道信息并创建类型
    /// </summary>
    public static ChannelType GetChannelID()
    {
        if (!GameManager.IsAppReliable)
        {
            return ChannelType.Unknown;
        }

        string packageName = GetPackageName().ToLower();
        return Channel2Type(BundleName2Channel(packageName));
    }

    public static string GetPackageName()
    {
#if UNITY_EDITOR
        return "chf-h";
#else
        return AndroidJavaClassMgr.Instance.GetPackageName();
#endif
    }
    
    /// <summary>
    /// 判断是否以数字或下划线开头
    /// </summary>
    private static bool CheckIdentifier(char firstChar)
    {
        int index = (int)firstChar;
        if ((index >= 48 && index <= 57) || index == 95)// 0-9的ASCII码设置为48-57
        {
            Debug.LogError("包名不能以 数字 和 下划线开头");
            return false;
        }

        return true;
    }

    private static string BundleName2Channel(string identifier)
    {
        Match match = Regex.Match(identifier, @"[^\.]+$");//"com.example.hello"-->"hello"
        if (match.Success)
        {
            if (string.IsNullOrEmpty(match.Value))
            {
                Debug.LogError("包名为空");
                return identifier.TrimEnd('.');
            }

            if (!CheckIdentifier(match.Value[0]))
            {
                throw new Exception("包名不能以 数字 和 下划线开头");
            }

            return match.Value;
        }

        Debug.LogError("Get channel fail " + identifier);
        return "Unknown";
    }

    private static ChannelType Channel2Type(string channel)
    {
        if (string.IsNullOrEmpty(channel))
        {
            Debug.LogError("Str Empty");
            return ChannelType.NULL;
        }

        if (!CheckIdentifier(channel[0]))
        {
            throw new Exception("包名不能以 数字 和 下划线开头");
        }

        ChannelType type = ChannelType.NULL;
        switch (channel)
        {
            case "tt":      type = ChannelType.FenroVio;              break;
            case "wdj":     type = ChannelType.WanDouJia;           break;
            case "m233":    type = ChannelType.Xiaoyouxi233;        break;
            case "hykb":    type = ChannelType.HaoYouKuaiBao;       break;

            //渠道
            case "nearme.gamecenter":       break;//Oppo
            case "vivo":                    break;//vivo
            case "huawei":                  break;//华为
            case "mi":                      break;//小米
            case "tx":                      break;//应用宝
            case "uc":                      break;//UC
            case "mz":                      break;//魅族
            case "m4399":                   break;//4399
            case "samsung":                 break;//三星
            case "baidu":                   break;//百度
            case "nubia":                   break;//中兴天机nubia
            case "qihoo":                   break;//360
            case "yyh":                     break;//应用汇
            case "&ios&":                   break;//苹果
        }
        return type;
    }

    private static string ChannelType2String(ChannelType type)
    {
        switch (type)
        {
            case ChannelType.FenroVio:            return "tt";
            case ChannelType.WanDouJia:         return "wdj";
            case ChannelType.Xiaoyouxi233:      return "m233";
            case ChannelType.HaoYouKuaiBao:     return "hykb";
            default:                            return "";
        }
    }

    /// <summary>
    /// 转化为新的 identifier
    /// </summary>
    public static string ChannelType2Identifier(string identifierBase, ChannelType type)
    {
        if (string.IsNullOrEmpty(identifierBase))
        {
            Debug.Log("Null Str");
            return "";
        }
        string add = ChannelType2String(type);
        if (string.IsNullOrEmpty(add))
        {
            return identifierBase;
        }
        
        if (!CheckIdentifier(add[0]))
        {
            throw new Exception("包名不能以 数字 和 下划线开头");
        }

        string[] names = identifierBase.Split('.');
        if (names.Length < 3)//应该有3个
        {
            Debug.Log(string.Format("{0} 包名异常，请检查", identifierBase));
            return identifierBase;
        }

        return string.Format("{0}.{1}.{2}.{3}", names[0], names[1], names[2], add);
    }
}
