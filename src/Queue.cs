/// <summary>
/// First in, first out queue: Push adds at the back, Front reads and Pop takes from the front.
/// </summary>
public class Queue<T>
{
    private System.Collections.Generic.LinkedList<T> m_Items = new System.Collections.Generic.LinkedList<T>();

    public int Count
    {
        get { return m_Items.Count; }
    }

    public bool IsEmpty
    {
        get { return m_Items.Count == 0; }
    }

    public void Push(T item)
    {
        m_Items.AddLast(item);
    }

    public T Front()
    {
        return m_Items.First.Value;
    }

    public T Pop()
    {
        T item = m_Items.First.Value;
        m_Items.RemoveFirst();
        return item;
    }

    public void Clear()
    {
        m_Items.Clear();
    }
}
