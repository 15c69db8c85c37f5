/*
 * Extension methods on string for lenient conversion, encoding and small text tasks. Most numeric
 * and bool converters wrap TryParse and return a caller-supplied default on failure. The enum
 * converters catch parse exceptions, and ToIntList expands comma lists, including ranges. The
 * encode and decode pairs convert between text and either Base64 or dash-separated hex of UTF-8
 * bytes. MD5, Interpolate, ReplaceAny and ContainsAny cover hashing, placeholder filling, bulk
 * replacement and search.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// 工具类 - 字符串扩展
/// </summary>
public static class StringExtension
{
    /**
     * string转换为enum类型
     * type:为所需要转换的枚举类型
     **/
    public static object ToEnum(this string str, Type type)
    {
        object ret = null;
        // A failed parse returns string.Empty rather than null, so the result must be type-checked
        // before it is cast to the enum.
        try { ret = Enum.Parse(type, str); }
        catch { return string.Empty; }
        return ret;
    }
    /**
     * string转换为泛型T
     **/
    public static T ToEnum<T>(this string str)
    {
        T ret = default(T);
        // Any failure, including a T that is not an enum, returns default(T), which for an enum is
        // its zero value.
        try { ret = (T)Enum.Parse(typeof(T), str); }
        catch { }
        return ret;
    }

    /**
     * string转换DateTime类型
     **/
    public static DateTime ToDateTime(this string str)
    {
        DateTime result = DateTime.MinValue;
        // Parsing uses the current culture, and unparsable text gives DateTime.MinValue.
        if (DateTime.TryParse(str, out result))
        {
            return result;
        }
        else
        {
            return DateTime.MinValue;

        }
    }

    /**
     * string转换为bool类型
     **/
    public static bool ToBool(this string str, bool defVal = false)
    {
        bool rv = defVal;
        // TryParse sets rv to false on failure, so defVal must be returned explicitly to keep the
        // caller's default.
        if (bool.TryParse(str, out rv))
        {
            return rv;
        }
        else
        {
            return defVal;
        }
    }
    public static char ToChar(this string str, char defVal = '\0')
    {
        char rv = defVal;

        // Succeeds only for a string of exactly one character. For example, "ab" returns defVal.
        if (char.TryParse(str, out rv))
        {
            return rv;
        }
        return defVal;
    }
    public static byte ToByte(this string str, byte defVal = 0)
    {
        byte rv = defVal;
        // A value outside 0–255, such as "300", fails and returns defVal.
        if (byte.TryParse(str, out rv))
        {
            return rv;
        }
        else
        {
            return defVal;
        }
    }
    public static short ToInt16(this string str, short defVal = 0)
    {
        short rv = defVal;
        if (short.TryParse(str, out rv))
        {
            return rv;
        }
        return defVal;
    }
    /**
     * string转换为int类型
     **/
    public static int ToInt32(this string str, int defVal = 0)
    {
        int rv = defVal;
        // TryParse zeroes rv on failure, so the default is returned separately. "12x" and
        // overflowing text both give defVal.
        if (int.TryParse(str, out rv))
        {
            return rv;
        }
        return defVal;
    }
    public static long ToInt64(this string str, long defVal = 0)
    {
        long rv = defVal;
        if (long.TryParse(str, out rv))
        {
            return rv;
        }
        return defVal;
    }
    /// <summary>
    /// Each piece is converted on its own. With None, empty pieces also become the default: "1,,x"
    /// split on "," gives [1, d, d].
    /// </summary>
    public static List<int> ToIntList(this string str, string[] splits, int deault_value, StringSplitOptions options = StringSplitOptions.None)
    {
        string[] cards = str.Split(splits, options);
        List<int> nums = new List<int>();
        for (int i = 0; i < cards.Length; i++)
        {
            int num = cards[i].ToInt32(deault_value);
            nums.Add(num);
        }
        return nums;
    }

    /**
     * string转换为float类型
     **/
    public static float ToFloat(this string str, float defVal = 0)
    {
        float rv = defVal;
        // Parsing uses the current culture, so the decimal separator depends on the device's
        // locale.
        if (float.TryParse(str, out rv))
        {
            return rv;
        }
        return defVal;
    }
    /**
     * string转换为double类型
     **/
    public static double ToDouble(this string str, double defVal = 0)
    {
        double rv = defVal;
        if (double.TryParse(str, out rv))
        {
            return rv;
        }
        return defVal;
    }

    /*将111,112,113,114-120的格式转成数组*/
    public static List<int> ToIntList(this string str)
    {
        // Expands entries and ranges while skipping duplicates. For example, "111,112,114-116"
        // gives 111, 112, 114, 115 and 116. Pieces that fail to parse are dropped silently, and a
        // reversed range such as "5-3" adds nothing.
        List<int> retLst = new List<int>();
        string[] arr = str.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
        foreach (string item in arr)
        {
            if (item.IndexOf('-') == -1)
            {
                try
                {
                    int s = int.Parse(item);
                    if (!retLst.Contains(s))
                        retLst.Add(s);
                }
                catch
                {
                }
            }
            else
            {
                try
                {
                    string[] ins = item.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                    int index1 = int.Parse(ins[0]);
                    int index2 = int.Parse(ins[1]);
                    for (int i = index1; i <= index2; i++)
                    {
                        if (!retLst.Contains(i))
                            retLst.Add(i);
                    }
                }
                catch { }
            }
        }
        return retLst;
    }


    public static string Base64Decode(this string str)
    {
        // Null or empty input is returned unchanged.
        if (string.IsNullOrEmpty(str))
            return str;

        // Convert.FromBase64String throws FormatException on invalid input, and nothing here
        // catches it.
        return Encoding.UTF8.GetString(Convert.FromBase64String(str));
    }

    public static string Base64Encode(this string str)
    {
        if (string.IsNullOrEmpty(str))
            return str;

        return Convert.ToBase64String(Encoding.UTF8.GetBytes(str));
    }

    public static string UTF8Encode(this string s)
    {
        if (string.IsNullOrEmpty(s))
            return s;

        byte[] barr = Encoding.UTF8.GetBytes(s);

        // Produces uppercase hex byte pairs joined by dashes, so "AB" becomes "41-42".
        return BitConverter.ToString(barr);
    }

    public static string UTF8Decode(this string s)
    {
        if (string.IsNullOrEmpty(s))
            return s;
        try
        {
            // Reverses UTF8Encode. Any piece that is not a hex byte makes the whole call return an
            // empty string.
            byte[] uBytes = Array.ConvertAll(s.Split('-'), input=> Convert.ToByte(input, 16));
            return Encoding.UTF8.GetString(uBytes);
        }
        catch
        {
            return string.Empty;
        }
    }

    public static string TryUTF8Decode(this string s, string _default = "")
    {
        if (string.IsNullOrEmpty(s))
        {
            return s;
        }
        try
        {
            // Works the same as UTF8Decode, but returns the caller's default instead of an empty
            // string on failure.
            byte[] uBytes = Array.ConvertAll(s.Split('-'), input => Convert.ToByte(input, 16));
            return Encoding.UTF8.GetString(uBytes);
        }
        catch
        {
            return _default;
        }
    }

    /// <summary>
    /// Returns the hash as 32 lowercase hex characters of the UTF-8 bytes.
    /// </summary>
    public static string MD5(this string str)
    {
        using (System.Security.Cryptography.MD5 md5Hash = System.Security.Cryptography.MD5.Create())
        {
            byte[] data = Encoding.UTF8.GetBytes(str);
            byte[] bytes = md5Hash.ComputeHash(data);

            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                builder.Append(bytes[i].ToString("x2"));
            }
            return builder.ToString();
        }
    }

    /// <summary>
    /// Replaces {0}, {1} and so on in index order, so "{0}-{1}".Interpolate("a", 2) gives "a-2". A
    /// substituted value containing a later placeholder is itself replaced when that index comes
    /// up.
    /// </summary>
    public static string Interpolate(this string str, params object[] parameters)
    {
        string s = str;
        int len = parameters.Length;
        for (int i = 0; i < len; ++i)
        {
            string needle = "{" + i + "}";
            if (s.IndexOf(needle) != -1)
            {
                s = s.Replace(needle, parameters[i].ToString());
            }
        }
        return s;
    }

    /// <summary>
    /// Replacements run in array order, so an earlier replacement can create or remove a match for
    /// a later one.
    /// </summary>
    public static string ReplaceAny(this string str, string[] oldValues, string newValue)
    {
        foreach (string o in oldValues)
        {
            str = str.Replace(o, newValue);
        }

        return str;
    }

    /// <summary>
    /// Returns true on the first match. An empty array gives false.
    /// </summary>
    public static bool ContainsAny(this string str, string[] values)
    {
        foreach (string s in values)
        {
            if (str.Contains(s))
            {
                return true;
            }
        }
        return false;
    }
}
