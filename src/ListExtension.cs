/*
 * Joins the items into one string, with the delimiter between each pair.
 */
using System.Collections.Generic;

public static class ListExtension
{
    public static string ToCSV(this List<string> list, string delimiter)
    {
        return string.Join(delimiter, list);
    }
}
