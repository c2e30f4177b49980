/*
 * Shortens an int for display by keeping its leading digits plus one more after a comma, with a K
 * or M suffix; the digits are cut off, not rounded.
 */
using UnityEngine;

public static class Extensions {
    /// <summary>
    /// For example 45,678,901 gives 45,6M, 1,234,567 gives 1,2M, 123,456 gives 123,4K and 19,999
    /// gives 19,9K; values under 10,000, negatives included, come back as plain digits.
    /// </summary>
    public static string numFormat(this int num)
    {
        string _num = string.Empty;
        string temp1 = string.Empty;
        string temp2 = string.Empty;
        string final = string.Empty;
        if (num >= 100000000)
        {
            _num = num.ToString(); //388669061
            temp1 = _num.Substring(0, _num.Length - 6); // 388
            temp2 = _num.Substring(_num.Length - 6, 1); // 6
            final = temp1 + "," + temp2 + "M"; // 388,6M
            return final;
        }
        else if (num >= 10000000)
        {
            _num = num.ToString();
            temp1 = _num.Substring(0, 2);
            temp2 = _num.Substring(2, 1);
            final = temp1 + "," + temp2 + "M";
            return final;
        }
        else if (num >= 1000000)
        {
            _num = num.ToString();
            temp1 = _num.Substring(0, 1);
            temp2 = _num.Substring(1, 1);
            final = temp1 + "," + temp2 + "M";
            return final;
        }
        else if (num >= 100000)
        {
            _num = num.ToString();
            temp1 = _num.Substring(0, 3);
            temp2 = _num.Substring(3, 1);
            final = temp1 + "," + temp2 + "K";
            return final;
        }
        else if (num >= 10000)
        {
            _num = num.ToString();
            temp1 = _num.Substring(0, 2);
            temp2 = _num.Substring(2, 1);
            final = temp1 + "," + temp2 + "K";
            return final;
        }

        else
        {
            final = num.ToString();
            return final;
        }
    }
}
