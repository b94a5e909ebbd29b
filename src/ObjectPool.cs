using System.Collections.Generic;

/// <summary>
/// One pool per type: released instances are handed out again before new ones are made.
/// </summary>
public class ObjectPool<T> where T : new()
{
    public static readonly ObjectPool<T> Instance = new ObjectPool<T>();

    private readonly List<T> Pool_ = new List<T>();

    public T getObject()
    {
        if (Pool_.Count > 0)
        {
            T obj = Pool_[Pool_.Count - 1];
            Pool_.RemoveAt(Pool_.Count - 1);
            return obj;
        }
        return new T();
    }

    public void ReleseObject(T obj)
    {
        if (!Pool_.Contains(obj))
        {
            Pool_.Add(obj);
        }
    }

    public void closeObjectPool()
    {
        Pool_.Clear();
    }
}
