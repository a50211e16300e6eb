using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Vertical list: each added item becomes the next row under this object, below the one before,
/// and gets its row's data. The scroll offset moves all rows up; drags forwarded from the items
/// scroll it.
/// </summary>
public class UIVTable : MonoBehaviour
{
    List<UIVTableItem> items = new List<UIVTableItem>();
    float scrollY;

    public void AddItem(GameObject obj, object data)
    {
        UIVTableItem item = obj.GetComponent<UIVTableItem>();
        item.data = data;
        obj.transform.parent = transform;
        obj.transform.localRotation = Quaternion.identity;
        obj.transform.localScale = Vector3.one;
        items.Add(item);
        Reposition();
    }

    public void Clear()
    {
        foreach (UIVTableItem item in items)
        {
            Destroy(item.gameObject);
        }
        items.Clear();
    }

    public void SetScrollY(float y)
    {
        scrollY = y;
        Reposition();
    }

    /// <summary>
    /// The item of row id, or null past the last row.
    /// </summary>
    public UIVTableItem GetItemId(int id)
    {
        return id < items.Count ? items[id] : null;
    }

    public GameObject GetItemInstance(int id)
    {
        return items[id].gameObject;
    }

    public int GetItemsCount()
    {
        return items.Count;
    }

    void OnDrag(Vector2 delta)
    {
        SetScrollY(scrollY + delta.y);
    }

    void Reposition()
    {
        float y = scrollY;
        foreach (UIVTableItem item in items)
        {
            item.transform.localPosition = new Vector3(0f, y, 0f);
            y -= item.height;
        }
    }
}
