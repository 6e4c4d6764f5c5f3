using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A table read once from Resources/TableName(): tab-separated text, the header row names the
/// fields of T, each further row is one item, keyed by Key().
/// </summary>
public abstract class TableManager<T, M> : Singletons<M> where T : ITableItem, new() where M : class, new()
{
    private Dictionary<int, T> _items;

    public abstract string TableName();

    public T GetItem(int key)
    {
        if (_items == null)
        {
            Load();
        }
        return _items[key];
    }

    private void Load()
    {
        _items = new Dictionary<int, T>();
        string[] rows = Resources.Load<TextAsset>(TableName()).text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        string[] header = rows[0].Split('\t');
        for (int r = 1; r < rows.Length; r++)
        {
            string[] cells = rows[r].Split('\t');
            T item = new T();
            for (int c = 0; c < header.Length; c++)
            {
                FieldInfo field = typeof(T).GetField(header[c]);
                field.SetValue(item, Convert.ChangeType(cells[c], field.FieldType));
            }
            _items[item.Key()] = item;
        }
    }
}
