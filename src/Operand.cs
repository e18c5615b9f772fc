using System;

/// <summary>
/// 计算表达式中的操作数
/// </summary>
public class Operand
{
    /// <summary>
    /// 操作数类型
    /// </summary>
    public OperandType Type
    {
        get;
        set;
    }

    /// <summary>
    /// 操作数索引
    /// </summary>
    public string Key
    {
        get;
        set;
    }

    /// <summary>
    /// 操作数值
    /// </summary>
    public object Value
    {
        get;
        set;
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="type"></param>
    /// <param name="value"></param>
    public Operand(OperandType type, object value)
    {
        Type = type;
        Value = value;
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="opd"></param>
    /// <param name="value"></param>
    public Operand(string opd, object value)
    {
        Type = ConvertOperand(opd);
        Value = value;
    }

    /// <summary>
    /// 将字符串转化为操作类型
    /// </summary>
    /// <param name="opd"></param>
    /// <returns></returns>
    public static OperandType ConvertOperand(string opd)
    {
        // Order matters. Any '(' makes a FUNC before the parse checks run, and numeric text never
        // reaches the date check.
        if (opd.IndexOf("(") > -1)
        {
            return OperandType.FUNC;
        }
        if (IsNumber(opd))
        {
            return OperandType.NUMBER;
        }
        if (IsDate(opd))
        {
            return OperandType.DATE;
        }
        return OperandType.STRING;
    }

    /// <summary>
    /// 是否是数字
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool IsNumber(object value)
    {
        double val;
        // This parses with the current culture, so separators follow that culture. A null value
        // throws on ToString.
        return double.TryParse(value.ToString(), out val);
    }

    /// <summary>
    /// 是否是日期
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool IsDate(object value)
    {
        DateTime val;
        // Dates also parse with the current culture's formats.
        return DateTime.TryParse(value.ToString(), out val);
    }
}
