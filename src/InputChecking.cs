/*
 * Reports whether a string holds any character other than a space; an empty string gives false.
 */
using UnityEngine;

public class InputChecking : MonoBehaviour
{

    public static bool hasValue(string _str)
    {
        for (int x = 0; x < _str.Length; x++)
        {
            if (_str[x] != ' ')
            {
                return true;
            }
        }

        return false;
    }

}
