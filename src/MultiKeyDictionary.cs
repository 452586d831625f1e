/*
 * Maps pairs of keys to values through nested dictionaries; the indexer creates an empty inner
 * dictionary the first time an outer key is read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class MultiKeyDictionary<T1, T2, T3>: Dictionary<T1, Dictionary<T2, T3>>
{
    public MultiKeyDictionary()
        : base()
    {

    }

    public new Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            if (!this.ContainsKey(key))
            {
                this.Add(key, new Dictionary<T2, T3>());
            }
            Dictionary<T2, T3> value;
            this.TryGetValue(key, out value);
            return value;
        }
    }

    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> value;
        this.TryGetValue(key1, out value);
        // Unlike the indexer, this check never adds an outer key.
        if (value == null)
            return false;

        return value.ContainsKey(key2);
    }
}
