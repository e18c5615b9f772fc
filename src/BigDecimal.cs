/*
 * Does decimal arithmetic and display formatting on numbers held as strings: digits with an
 * optional leading '-' and '.', and no exponent. CheckNumber classifies every operand first. Add
 * and Sub work digit by digit on aligned strings, and each hands mixed-sign cases to the other.
 * Mul and Pow do the arithmetic in BigInteger after removing the point. InsertFloatPoint puts the
 * point back for Mul, Pow, Add and Sub, and also for the formatters ToScientific, ToScientific_E
 * and ToScientific_AA; ToScientific uses IsBiggerOrEqualThan, which in turn relies on Sub. The
 * only shared state is the read-only suffix table.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Numerics;
using System.Globalization;
using System.Text.RegularExpressions;

public class BigDecimal
{
    /// <summary>
    /// ToScientific indexes this with (integer digits - 1) / 3, so 4–6 digits give "K" and 13–15
    /// give "T". It never reads index 0, because it returns earlier for that case.
    /// </summary>
    private static readonly string[] unit = new[] { "NULL", "K", "M", "B", "T" };
    public struct NumberResultInfo
    {
        public NumberType NumberType;
        public SymbolType SymbolType;
        public NumberResultInfo(NumberType NumberType, SymbolType Operator)
        {
            this.NumberType = NumberType;
            this.SymbolType = Operator;
        }

        /// <summary>
        /// Only a Null type fails this check, so a misplaced '-' still counts as a number.
        /// </summary>
        public bool IsNumber => NumberType != NumberType.Null;
    }

    public enum NumberType
    {
        Null = 0,
        Int = 1,
        Float = 2,
    }

    public enum SymbolType
    {
        Positive = 0,
        Negative = 1,
        Zero = 2,
    }

    /// <summary>
    /// Scans each character once. Digits pass, any '.' marks Float, a '-' at index 0 marks
    /// Negative, and any other character gives Null and stops the scan. A '-' at a later index also
    /// stops the scan but keeps the type found so far. An empty string comes back as a positive
    /// Int, and a null string throws at ToString.
    /// </summary>
    public static NumberResultInfo CheckNumber(string value)
    {
        NumberResultInfo result = default;
        var valueStr = value.ToString();
        result.NumberType = NumberType.Int;

        // Only the exact text "0" is Zero. "0.0" comes out as a positive Float and "-0" as a
        // negative Int.
        if (value == "0") { result.SymbolType = SymbolType.Zero; }
        else
        {
            char c;
            var i = 0;
            var valueLen = valueStr.Length;
            for (; i < valueLen; i++)
            {
                c = valueStr[i];
                if (c < '0' || c > '9')
                {
                    if (c == '.') { result.NumberType = NumberType.Float; }
                    else if (c == '-') 
                    {
                        if (i == 0) { result.SymbolType = SymbolType.Negative; }
                        else { Debug.Log($"IsNumber : unknown negative operator at {i}"); break; }
                    }
                    else { Debug.Log($"IsNumber : unknown char type {c}"); result.NumberType = NumberType.Null; break; }
                }
            }
        }
        return result;
    }

    [System.Obsolete("性能开销相对大一些，一般情况下不建议用")]
    static int  IsNumberRegex(string value)
    {
        if (string.IsNullOrEmpty(value)) return 0;
        var m = Regex.Match(value, @"(-?)([0-9]+)(\.?[0-9]+)?");
        if (m.Groups[2].Success) // 后两组不是Optional，是否匹配成功即可完成判断
        {
            if (m.Groups[3].Success) return 2;
            else return 1;
        }
        Debug.Log($"IsNumber Check Error {value}");
        return 0;
    }

    /// <summary>
    /// float乘法
    /// </summary>
    /// <param name="subToInt">是否忽略小数(去掉小数部分)</param>
    public static string Mul(string mulA, string mulB, bool subToInt = false)
    {
        var aResult = CheckNumber(mulA);
        var bResult = CheckNumber(mulB);
        // Invalid input is logged and the first operand comes back unchanged.
        if (!(aResult.IsNumber && bResult.IsNumber))
        {
            Debug.Log($"Mul Type Error , a = {mulA} , b = {mulB}");
            return mulA;
        }
        var a = mulA;
        var b = mulB;
        int strAFloatLen = 0;
        int strBFloatLen = 0;
        // Counts fraction digits and removes the point: "12.345" gives 3 and "12345".
        if (aResult.NumberType == NumberType.Float)
        {
            strAFloatLen = a.Length - 1 - a.IndexOf('.');
            a = a.Remove(a.IndexOf('.'), 1);
        }
        if (bResult.NumberType == NumberType.Float)
        {
            strBFloatLen = b.Length - 1 - b.IndexOf('.');
            b = b.Remove(b.IndexOf('.'), 1);
        }

        BigInteger bigIntA = BigInteger.Parse(a);
        BigInteger bigIntB = BigInteger.Parse(b);
        var mulResult = (bigIntA * bigIntB).ToString();
        // Example: "1.5" * "0.25" becomes 15 * 25 = 375, with 1 + 2 fraction digits, so the point
        // goes at 3 - 3 = 0. That gives ".375", then "0.375".
        return InsertFloatPoint(mulResult, mulResult.Length - strAFloatLen - strBFloatLen, subToInt);
    }

    /// <summary>
    /// forInsert must be digits with an optional leading '-', and insertPtr is how many characters
    /// stay left of the point, the '-' included. A negative insertPtr pads zeros first, so "5" with
    /// -2 becomes ".005" and then "0.005".
    /// </summary>
    static string InsertFloatPoint(string forInsert, int insertPtr, bool subToInt)
    {
        if (forInsert.Contains("."))
        {
            Debug.LogError($"InsertFloatPointError : {forInsert} has float value");
            return forInsert;
        }
        // The digits get their point without the sign, so "-25" with 1 becomes "-0.25"; a value cut
        // to "0" takes no sign.
        if (forInsert[0] == '-')
        {
            var unsigned = InsertFloatPoint(forInsert.Substring(1), insertPtr - 1, subToInt);
            return unsigned == "0" ? unsigned : "-" + unsigned;
        }
        // With the point at or past the end there are no fraction digits, so the text is returned
        // as is and subToInt has no effect.
        if (insertPtr >= forInsert.Length) return forInsert;
        var insertResult = forInsert;
        if (insertPtr < 0)
        {
            // Left-pads zeros so the point can sit at index 0: "5" with -2 gives "005", and the
            // point then goes at 0.
            insertResult = insertResult.Insert(0, new string('0', insertPtr * -1));
            insertPtr = 0;
        }
        if (subToInt) insertResult = insertResult.Substring(0, insertPtr); //截取字符串到对应位置
        else
        {
            insertResult = insertResult.Insert(insertPtr, ".");
            // The inserted '.' stops the trim, so zeros in the integer part survive: "300" with 2
            // gives "30.0", then "30.", then "30".
            insertResult = insertResult.TrimEnd('0');
        }
        insertResult = insertResult.TrimEnd('.');
        // Cutting a value below 1 to an integer leaves nothing, which is "0".
        if (insertResult.Length == 0 || insertResult[0] == '.') insertResult = insertResult.Insert(0, "0");
        return insertResult;
    }

    public static string Add(string a, string b, bool lossToInt = false)
    {
        var aResult = CheckNumber(a);
        var bResult = CheckNumber(b);
        if (!aResult.IsNumber || !bResult.IsNumber)
        {
            Debug.LogError($"BigDecimal Add : Type Error , a = {a} , b = {b}");
            return a;
        }
        // Only the exact text "0" takes this shortcut; "0.0" goes through the full addition.
        if (aResult.SymbolType == SymbolType.Zero) return b;
        else if (bResult.SymbolType == SymbolType.Zero) return a;
        var resultIsMinus = false;
        // Two negatives add their magnitudes, and the sign is put back at the end.
        if (aResult.SymbolType == SymbolType.Negative && bResult.SymbolType == SymbolType.Negative)
        {
            //负负相加
            a = a.TrimStart('-');
            b = b.TrimStart('-');
            resultIsMinus = true;
        }
        else if (aResult.SymbolType == SymbolType.Negative && bResult.SymbolType != SymbolType.Negative)
        {
            //负正相加 等于 正负相加 正常相减 
            a = a.TrimStart('-');
            // -a + b is computed as b - a, and a + (-b) as a - b. Both calls use Sub's default
            // lossToInt.
            return Sub(b, a);
        }
        else if (aResult.SymbolType != SymbolType.Negative && bResult.SymbolType == SymbolType.Negative)//正负相加
        {
            b = b.TrimStart('-');
            return Sub(a, b);
        }
        // Aligns the columns by right-padding the fractions and left-padding the integers. "9.5" +
        // "0.75" becomes "950" + "075", with 2 fraction digits.
        var aArr = a.Split('.');
        var aFStr = "";
        var bArr = b.Split('.');
        var bFStr = "";
        if (aArr.Length > 1) aFStr = aArr[1];
        if (bArr.Length > 1) bFStr = bArr[1];
        var floatMaxLen = Mathf.Max(aFStr.Length, bFStr.Length);
        var intMaxLen = Mathf.Max(aArr[0].Length, bArr[0].Length);
        aFStr = aFStr.PadRight(floatMaxLen, '0'); //左算右不补，左补不算
        bFStr = bFStr.PadRight(floatMaxLen, '0');
        aArr[0] = aArr[0].PadLeft(intMaxLen, '0');
        bArr[0] = bArr[0].PadLeft(intMaxLen, '0');
        var addStrA = aArr[0] + aFStr;
        var addStrB = bArr[0] + bFStr;
        if (addStrA.Length != addStrB.Length)
        {
            Debug.Log($"BigDecimal Add Error : Length not match,  a = {addStrA} , b = {addStrB}");
            return "";
        }
        var reverseResult = new Stack<char>();
        var i = addStrA.Length - 1;
        var toAddOne = false;
        for (; i >= 0; i--)
        {
            // Each character code carries '0' (48), so subtracting 96 leaves the sum of the two
            // digits plus the carry. '7' + '5' gives 55 + 53 - 96 = 12, so '2' is written and 1 is
            // carried.
            var ax = addStrA[i] + addStrB[i] - 96 + ((toAddOne == true) ? 1 : 0);
            toAddOne = ax >= 10;
            reverseResult.Push((char)((ax % 10) + 48));
        }
        if (toAddOne == true) reverseResult.Push('1');
        var resultNotTrim = new StringBuilder();
        // Enumerating a Stack yields the last pushed item first, so the most significant digit
        // comes out first.
        foreach (var c in reverseResult) { resultNotTrim.Append(c); }
        var result = resultNotTrim.ToString();
        // Continuing the example, 950 + 075 = 1025, and the point goes at 4 - 2 = 2, giving
        // "10.25".
        if (floatMaxLen > 0) result = InsertFloatPoint(result, result.Length - floatMaxLen, lossToInt);
        if (result[0] == '.') result = result.Insert(0, "0");
        if (result[result.Length - 1] == '.') result = result.TrimEnd('.');
        if (resultIsMinus) result = result.Insert(0, "-");
        return result;
    }

    public static string Sub(string a, string b, bool lossToInt = false)
    {
        var aResult = CheckNumber(a);
        var bResult = CheckNumber(b);
        var floatMaxLen = 0;
        if (!aResult.IsNumber || !bResult.IsNumber) 
        {  
            Debug.Log("Type Error"); return "";
        }

        bool Reverse = false;
        var firtCharA = a[0];
        var firtCharB = b[0];
        // -a - (-b) equals b - a, so the magnitudes are swapped. With only one negative operand,
        // the result is -(|a| + b) or a + |b| through Add.
        if (firtCharA == '-' && firtCharB == '-')
        {
            a = a.TrimStart('-');
            b = b.TrimStart('-');
            var tmp = a;
            a = b;
            b = tmp;
        }
        else if (firtCharA == '-' && firtCharB != '-') { a = a.TrimStart('-'); b = b.TrimStart('-'); return "-" + Add(a, b); }
        else if (firtCharA != '-' && firtCharB == '-') { b = b.TrimStart('-'); return Add(a, b); }

        var aArr = a.Split('.');
        var aFStr = "";
        var bArr = b.Split('.');
        var bFStr = "";
        if (aArr.Length > 1) aFStr = aArr[1];
        if (bArr.Length > 1) bFStr = bArr[1];
        floatMaxLen = Mathf.Max(aFStr.Length, bFStr.Length);
        var intMaxLen = Mathf.Max(aArr[0].Length, bArr[0].Length);
        aFStr = aFStr.PadRight(floatMaxLen, '0');
        bFStr = bFStr.PadRight(floatMaxLen, '0');
        aArr[0] = aArr[0].PadLeft(intMaxLen, '0');
        bArr[0] = bArr[0].PadLeft(intMaxLen, '0');
        var subStrA = aArr[0] + aFStr; //str1 : 整数部分长度相同，小数部分长度相同的
        var subStrB = bArr[0] + bFStr;
        if (subStrA.Length != subStrB.Length)
        {
            Debug.LogError($"Length Error");
            return "";
        }
        // Both strings now have the same length, so the first differing digit decides which is
        // larger. A smaller minuend is swapped and Reverse is flipped, so the result always
        // subtracts the smaller magnitude and its sign is added back later.
        for (var i = 0; i < subStrA.Length; i++)
        {
            if (subStrA[i] > subStrB[i]) break;
            else if (subStrA[i] < subStrB[i])
            {
                var tmp = subStrA;
                subStrA = subStrB;
                subStrB = tmp;
                Reverse = !Reverse;
                break;
            }
        }

        var reverseResult = new Stack<int>();
        var toMinusOne = false;
        for (int i = subStrA.Length - 1; i >= 0; i--)
        {
            // Subtracting the characters cancels '0', leaving the digit difference minus the
            // borrow. A negative value borrows 10 from the next column to the left.
            var charIResult = subStrA[i] - subStrB[i] - ((toMinusOne) ? 1 : 0);
            toMinusOne = (charIResult < 0) ? true : false;
            if (charIResult < 0) charIResult = charIResult + 10;
            reverseResult.Push(charIResult);
        }

        var resultNotTrim = new StringBuilder();
        // Popping returns the most significant digit first. Each value is 0 to 9, so appending an
        // int writes exactly one digit.
        while (reverseResult.Count > 0) { resultNotTrim.Append(reverseResult.Pop()); }
        var result = resultNotTrim.ToString();
        if (floatMaxLen > 0)
        {
            result = InsertFloatPoint(result, result.Length - floatMaxLen, lossToInt);
            if (result.Contains(".")) result = result.TrimEnd('0'); //小数部分去掉0       
        }
        // Subtraction can leave leading zeros: "100" - "99" gives "001", which becomes "1". Equal
        // inputs trim to nothing and become "0" on the next line.
        result = result.TrimStart('0');  //整数部分部去0
        if (string.IsNullOrEmpty(result)) result = "0";
        if (result.Length == 0) throw new System.Exception($"Sub Str Reulst Error , a={a},b={b}");
        // "1.25" - "1" gives "0.25", which the trim turns into ".25", so the zero is put back.
        if (result[0] == '.') result = result.Insert(0, "0");
        if (Reverse) result = result.Insert(0, "-"); //getString Is negative and abs(Max) 
        return result;
    }

    /// <summary>
    /// 将字符串转换为科学计数法
    /// </summary>
    /// <param name="value"></param> 必须是纯数字
    /// <returns></returns>
    public static string ToScientific_E(string value)
    {
        if (string.IsNullOrEmpty(value)) throw new System.Exception("Number Arg Error");
        var originValue = value;
        bool isMinus = false;
        // The sign is removed and only the integer part is kept to count digits. The returned
        // mantissa gets the sign back.
        if (value[0] == '-') { isMinus = true; value = value.TrimStart('-'); }
        int dotIndex = value.IndexOf('.'); //取整数部分
        if (dotIndex != -1) { value = value.Substring(0, dotIndex); }
        var digit = value.Length;
        // Below four integer digits the input comes back unchanged.
        if ((digit - 1) / 3 == 0) return originValue;
        int floatDigit = 2; //小数计算
        // Takes three digits and puts the point after the first one: "123456" gives "1.23E+5", and
        // "100000" gives "1E+5" once the trailing zeros are trimmed.
        var numbers = value.Substring(0, floatDigit + 1);
        numbers = InsertFloatPoint(numbers, 1, false);
        if (isMinus) numbers = numbers.Insert(0, "-"); //负数还原
        return $"{numbers}E+{digit - 1}";
    }

    public static string ToScientific_AA(string value, int ignoreLeftIntIndex)
    {
        // Needs an optional '-' and at least four digits at the very start, or it returns an empty
        // string. Any fraction is ignored because the match stops at the point.
        Match m = Regex.Match(value, @"^([-]?)([0-9]{4,})");
        if (m.Groups[2].Success)
        {
            var negative = "";
            if (m.Groups[1].Success) negative = m.Groups[1].Value;
            var numberStr = m.Groups[2].Value;
            // The first ignoreLeftIntIndex integer digits are covered by the K–T suffixes, so only
            // the digits beyond them pick the letter level. From ToScientific, 16 digits give
            // digit 1, level 0, "aa".
            var digit = Mathf.Max(0,numberStr.Length - ignoreLeftIntIndex);
            var unit = (digit - 1) / 3;
            int leftDigit = (digit) % 3;
            if (leftDigit == 0) leftDigit = 3;
            // leftDigit is still correct when taken from the reduced count, because ToScientific
            // removes a multiple of three digits. So "1" followed by 15 zeros gives "1 aa".
            var AAStr = GetAABB(unit);
            var floatDigit = 2; //小数计算
            var numbers = numberStr.Substring(0, Mathf.Clamp(leftDigit + floatDigit, 0, numberStr.Length));
            numbers = InsertFloatPoint(numbers, leftDigit, false);
            var ret = $"{negative}{numbers} {AAStr}";
            return ret; 
        }
        return string.Empty;
    }

    public static string GetAABB(int level)
    {
        // The low letter is level % 26 and the high letter is level / 26: 0 gives "aa", 25 gives
        // "az", 26 gives "ba" and 27 gives "bb".
        var newLevel = level % 26;
        var levelFactor = level / 26;
        return $"{Number2Letters(levelFactor)}{Number2Letters(newLevel)}";
    }

    public static char Number2Letters(float index)
    {
        // Mathf.Repeat wraps any value, negatives included, into [0, 26), and the cast drops any
        // fraction. So 26 maps back to 'a'.
        index = (int)Mathf.Repeat(index, 26);
        return (char)((ushort)index + 97/*assci码中a对应的数字*/);
    }

    public static string ToScientific(string originValue)
    {
        if (string.IsNullOrEmpty(originValue)) { throw new System.Exception("ToScientific : Number input Empty"); }
        if (originValue == "0") return "0"; //特判含0的情况
        var aResult = CheckNumber(originValue);
        if (aResult.NumberType == NumberType.Null) throw new System.Exception("ToScientific : Number input Error");
        var value = originValue;
        if (aResult.SymbolType == SymbolType.Negative) value = value.TrimStart('-');  //符号单独处理
        // Magnitudes below 1000 are only cut to two fraction digits, with the sign kept, so
        // "-12.345" gives "-12.34".
        if (!IsBiggerOrEqualThan(value,"1000")) { return SubFloat(originValue, 2 , true); }
        int dotIndex = value.IndexOf('.'); //取整数部分
        if (dotIndex != -1) { value = value.Substring(0, dotIndex); }
        var digit = value.Length;
        var unitIndex = (digit - 1) / 3;
        if (unitIndex == 0) return (aResult.SymbolType == SymbolType.Negative ? "-" : "") + value; //不够 999 直接返回数值
        // Sixteen or more integer digits run past "T", so letter codes take over after skipping
        // the 15 digits the suffixes cover.
        if (unitIndex >= unit.Length) return ToScientific_AA(originValue, unit.Length * 3);
        int leftDigit = (digit) % 3;
        if (leftDigit == 0) leftDigit += 3; //对于1000-999999的数值来说，余数为0的时候是特殊情况，意味着整数部分有3位，需要取5位数字来显示，余数+2(小数部分2位)个数字;
        int floatDigit = 2; //小数计算
        // Shows leftDigit digits plus two decimals: "1234567.8" has 7 digits, giving "M" and
        // "1.23M", and "999999" gives "999.99K".
        var numbers = value.Substring(0, floatDigit + leftDigit);
        numbers = InsertFloatPoint(numbers, leftDigit, false);
        return $"{(aResult.SymbolType == SymbolType.Negative ? "-" : "")}{numbers}{unit[unitIndex]}";
    }

    /// <summary>
    /// 获取整数和小数点保留i位小数点的值
    /// </summary>
    /// <param name="number"></param>
    /// <param name="fLength"></param>
    /// <returns></returns>
    public static string SubFloat(string number, int fLength , bool subFloatZero = true)
    {
        // Invalid input or a negative fLength returns the input unchanged.
        if (!CheckNumber(number).IsNumber || fLength < 0) return number;
        var ptr = number.IndexOf('.');
        if (ptr != -1)
        {
            // Cuts without rounding: "3.14159" with 2 gives "3.14", and "2.001" gives "2.00",
            // which trims to "2". Clamp stops at the end of shorter fractions.
            var resultNumber = number.Substring(0, Mathf.Clamp(ptr + fLength + 1, 0, number.Length));
            if (subFloatZero)
            {
                resultNumber = resultNumber.TrimEnd('0');
                resultNumber = resultNumber.TrimEnd('.');
            }
            return resultNumber;
        }
        return number;
    }

    /// <summary>
    /// 计算 a 的 ex 次方
    /// </summary>
    /// <param name="a"></param>
    /// <param name="ex"></param>
    /// <returns></returns>
    public static string Pow(float a, int ex)
    {
        // The base's fraction digits are multiplied by ex. 1.5^3 is 15^3=3375 with 3 fraction
        // digits, giving "3.375". A negative ex divides 1 by the power, cut to 20 fraction digits.
        BigInteger Result, Base;
        int BaseFloatLen = 0;
        // The float's text has a '.' point and no exponent, whatever the culture and magnitude.
        string BaseStr = a.ToString("0." + new string('#', 45), CultureInfo.InvariantCulture);
        int fPtr = BaseStr.IndexOf(".");
        if (fPtr != -1)
        {
            BaseFloatLen = BaseStr.Length - 1 - fPtr;
            BaseStr = BaseStr.Remove(fPtr, 1);
        }
        Result = BigInteger.One;
        Base = BigInteger.Parse(BaseStr);
        // Repeated multiplication |ex| times. With ex 0, Result stays 1 and the fraction length is
        // 0, so the answer is "1".
        for (int i = 0; i < System.Math.Abs(ex); i++) Result *= Base;
        int ResultFloatLen = BaseFloatLen * ex;
        if (ex < 0)
        {
            ResultFloatLen = 20;
            // The power is scaled up by 20 extra digits before the integer division. Pow(2, -2)
            // gives 10^20 / 4 = 25 followed by 18 zeros, with the point at 0, so "0.25". A zero
            // base throws here, because BigInteger division by zero raises DivideByZeroException.
            Result = BigInteger.Pow(10, BaseFloatLen * -ex + ResultFloatLen) / Result;
        }
        string ResultStr = Result.ToString();
        return InsertFloatPoint(ResultStr, ResultStr.Length - ResultFloatLen, false);
    }

    /// <summary>
    /// 判断 大数 a >= b
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static bool IsBiggerOrEqualThan(string a, string b)
    {
        NumberResultInfo aResult = CheckNumber(a);
        NumberResultInfo bResult = CheckNumber(b);
        if (!aResult.IsNumber || !bResult.IsNumber)
        {
            Debug.LogError($"IsBiggerThan Number Error ,比较的两者并非都是合法数字,{a} {b}"); return false;
        }
        // Matching text is equal. Numerically equal text such as "1.0" and "1" reaches the Sub
        // fallback, which returns "0".
        if (a == b) return true;
        if (aResult.SymbolType == SymbolType.Positive || aResult.SymbolType == SymbolType.Zero)
        {
            if (bResult.SymbolType == SymbolType.Negative) return true;
        }
        if (bResult.SymbolType == SymbolType.Positive || bResult.SymbolType == SymbolType.Zero)
        {
            if (aResult.SymbolType == SymbolType.Negative) return false;
        }

        if (aResult.SymbolType == SymbolType.Positive && bResult.SymbolType == SymbolType.Positive) //整数对比
        {
            // Between positives, a longer integer part wins without subtracting: "100" against
            // "99.9" compares 3 with 2 and returns true.
            var aIntLen = a.Length;var bIntLen = b.Length;
            if (aResult.NumberType == NumberType.Float)  aIntLen = a.IndexOf('.');
            if (bResult.NumberType == NumberType.Float)  bIntLen = b.IndexOf('.');
            if (aIntLen > bIntLen) return true;
            if (aIntLen < bIntLen) return false;
        }

        if (aResult.SymbolType == SymbolType.Negative && bResult.SymbolType == SymbolType.Negative) //负数对比
        {
            // Between negatives, the longer integer part, which includes the '-', has the larger
            // magnitude and so is the smaller number.
            var aIntLen = a.Length; var bIntLen = b.Length;
            if (aResult.NumberType == NumberType.Float) aIntLen = a.IndexOf('.');
            if (bResult.NumberType == NumberType.Float) bIntLen = b.IndexOf('.');
            if (aIntLen < bIntLen) return true;
            if (aIntLen > bIntLen) return false;
        }
        // The remaining cases take the sign of a - b. For example, "0" against "5" gives "-5", so
        // the result is false.
        string ret = Sub(a, b);
        if (string.IsNullOrEmpty(ret))
        {
            Debug.LogError($"比较 {a} {b} 大小时发生错误：Sub Empty Result Error"); return false;
        }
        if (ret[0] == '-') return false; //a - b < 0 ,说明B更大
        return true; //大于或等于
    }
}
