using System;
using System.Collections.Generic;

/// <summary>
/// A string-keyed list of engine objects kept as two parallel arrays, so Unity can serialize it
/// (keys[i] names values[i]). Scripts use it through Lua_UnityObjectDictionary.
/// </summary>
[Serializable]
public class UnityObjectDictionary
{
    public string[] keys = new string[0];
    public UnityEngine.Object[] values = new UnityEngine.Object[0];

    public UnityObjectDictionary()
    {
    }

    public UnityObjectDictionary(string key, UnityEngine.Object value)
    {
        Add(key, value);
    }

    public int IndexOf(string key)
    {
        return Array.IndexOf(keys, key);
    }

    public bool ContainsKey(string key)
    {
        return IndexOf(key) >= 0;
    }

    /// <summary>
    /// Like Dictionary.Add: a key already present is an error.
    /// </summary>
    public void Add(string key, UnityEngine.Object value)
    {
        if (ContainsKey(key))
            throw new ArgumentException("An item with the same key has already been added: " + key);
        AddWhithoutException(key, value);
    }

    /// <summary>
    /// Adds the pair, or replaces the value when the key is already present.
    /// </summary>
    public void AddWhithoutException(string key, UnityEngine.Object value)
    {
        int index = IndexOf(key);
        if (index < 0)
        {
            index = keys.Length;
            Array.Resize(ref keys, index + 1);
            keys[index] = key;
        }
        if (values.Length < keys.Length)
            Array.Resize(ref values, keys.Length);
        values[index] = value;
    }

    public void Remove(string key)
    {
        int index = IndexOf(key);
        if (index < 0)
            return;
        List<string> newKeys = new List<string>(keys);
        newKeys.RemoveAt(index);
        keys = newKeys.ToArray();
        if (index < values.Length)
        {
            List<UnityEngine.Object> newValues = new List<UnityEngine.Object>(values);
            newValues.RemoveAt(index);
            values = newValues.ToArray();
        }
    }

    /// <summary>
    /// A missing key reads as null; setting one adds it.
    /// </summary>
    public UnityEngine.Object this[string key]
    {
        get
        {
            int index = IndexOf(key);
            return index >= 0 && index < values.Length ? values[index] : null;
        }
        set { AddWhithoutException(key, value); }
    }
}
