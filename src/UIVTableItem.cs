using UnityEngine;

/// <summary>
/// One row of a UIVTable: the table stacks rows by their height and hands each its row's data.
/// </summary>
public class UIVTableItem : MonoBehaviour
{
    public float height = 100f;
    public object data;
}
