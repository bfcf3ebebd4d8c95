/*
 * Searches a parsed JSON tree of ArrayLists and Hashtables depth-first for a key and returns the
 * value of the first match. The object overload dispatches by type, and the list and table
 * overloads pass each child back into it.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Utility class to read JSON structures conveniently.
/// </summary>
public class JSONReader : MonoBehaviour {

    /// <summary>
    /// Takes a JSON structure and searches recursively for all values with a certain key.
    /// </summary>
    /// <returns>The first value found; null if not found.</returns>
    public static object SearchValueForKey(object o, string key) {
        if (o is ArrayList)
            return SearchValueForKey(o as ArrayList, key);
        else if (o is Hashtable)
            return SearchValueForKey(o as Hashtable, key);
        else if (o is DictionaryEntry) {
            DictionaryEntry de = (DictionaryEntry)o;
            // Keys are compared through ToString, and a hit returns at once without searching
            // inside its value. A match whose value is null counts as not found, so the search
            // goes on; values that are not lists, tables or entries give null.
            if (de.Key.ToString() == key)
                return de.Value;
            else
                return SearchValueForKey(de.Value, key);
        } else
            return null;
    }

    public static object SearchValueForKey(ArrayList al, string key) {
        foreach (object o in al) {
            object r = SearchValueForKey(o, key);
            if (r != null)
                return r;
        }

        return null;
    }

    public static object SearchValueForKey(Hashtable ht, string key) {
        foreach (DictionaryEntry o in ht) {
            object r = SearchValueForKey(o, key);
            if (r != null)
                return r;
        }

        return null;
    }
}
