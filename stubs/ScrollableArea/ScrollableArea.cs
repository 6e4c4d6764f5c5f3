// Stand-in for the ScrollableArea UI package (not here): one cell per data item under the content transform; no scrolling or cell reuse.
using System.Collections.Generic;
using UnityEngine;

public class ScrollableAreaController : MonoBehaviour
{
    [SerializeField] private ScrollableCell cellPrefab = null;
    [SerializeField] private Transform content = null;
    private readonly List<ScrollableCell> cells = new List<ScrollableCell>();

    public void InitializeWithData(IList<object> data)
    {
        foreach (var old in cells)
        {
            if (old == null) continue;
            old.transform.SetParent(null);
            Destroy(old.gameObject);
        }
        cells.Clear();
        foreach (var item in data)
        {
            var cell = (ScrollableCell)Instantiate(cellPrefab);
            cell.transform.SetParent(content, false);
            cell.Init(item);
            cells.Add(cell);
        }
    }
}

public class ScrollableCell : MonoBehaviour
{
    protected object dataObject;

    internal void Init(object data)
    {
        dataObject = data;
        ConfigureCellData();
    }

    public virtual void ConfigureCellData() { }
}
