/*
 * A serializable, position-indexed list of I_GUI_Text entries that converts implicitly into a
 * MyDictionary holding each entry's text.
 */
using UnityEngine;

using System.Collections.Generic;

[System.Serializable]
public class MyDictionary2  {
    public List<I_GUI_Text> values;

    public MyDictionary2()
    {
        values = new List<I_GUI_Text>();

    }

    /// <summary>
    /// The key is a list position, so out-of-range indexes throw.
    /// </summary>
    public I_GUI_Text this[int targetKey]
    {
        get 
        {
            return values[targetKey];
        }
        set
        {
            values[targetKey] = value;
        }
    }

    public void Add(I_GUI_Text _value)
    {
        values.Add(_value);
    }
    public void Clear()
    {
        // Replaces the list instead of emptying it, so earlier references keep their items.
        values = new List<I_GUI_Text>();
    }

    public int Count
    {
        get
        {
            return values.Count;
        }
    }

    /// <summary>
    /// Copies each entry's text in order, so index i matches in both.
    /// </summary>
    public static implicit operator MyDictionary(MyDictionary2 op1)
    {

        MyDictionary result = new MyDictionary();

        for (int i = 0; i < op1.values.Count; i++)
        {
            result.values.Add(op1.values[i].text);
        }
        return result;
    }
}
