/*
 * Extension methods that return an existing component of type T or add one. They work either on
 * the object itself or on a child found by a relative path, and return null when the path finds
 * nothing.
 */
using UnityEngine;

public static class ComponentExtension
{
    //path 为空时取自身; 已有 T 则返回它, 否则添加一个; 找不到子节点返回 null
    public static T GetOrAddComponent<T>(this Component self, string path) where T : Component
    {
        Transform target = string.IsNullOrEmpty(path) ? self.transform : self.transform.Find(path);
        return target == null ? null : target.gameObject.GetOrAddComponent<T>();
    }

    public static T GetOrAddComponent<T>(this GameObject self) where T : Component
    {
        T component = self.GetComponent<T>();
        return component != null ? component : self.AddComponent<T>();
    }
}
