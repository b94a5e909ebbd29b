/*
 * Static helpers that set and test bit flags packed in an int, add a listener to a Transform's
 * Button, reparent an object, and destroy every child of an object.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 通用工具: 整数标记的位操作, 按钮监听和子物体的挂载与清除
/// </summary>
public static class Utility
{
    /// <summary>
    /// Bit id of mark is set.
    /// </summary>
    public static bool CompareBinary(int mark, int id)
    {
        // In C#, 1 << id uses only the low five bits of id, so ids 0 to 31 map to separate bits.
        // For example, mark 5 with id 2 returns true.
        return (mark & (1 << id)) != 0;
    }

    public static int AddBinary(int mark, int id)
    {
        return mark | (1 << id);
    }

    public static int DeleteBinary(int mark, int id)
    {
        return mark & ~(1 << id);
    }

    public static void AddButtonListener(this Transform trans, UnityAction action)
    {
        trans.GetComponent<Button>().onClick.AddListener(action);
    }

    public static void AddChild(GameObject parent, GameObject child, bool worldPositionStays)
    {
        child.transform.SetParent(parent.transform, worldPositionStays);
    }

    public static void ClearChild(GameObject parent)
    {
        for (int i = parent.transform.childCount - 1; i >= 0; i--)
        {
            Object.Destroy(parent.transform.GetChild(i).gameObject);
        }
    }
}
