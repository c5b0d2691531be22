// Test helpers: they play the scene's part, building objects with their inspector fields filled
// as a level holds them.
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Kit
{
    /// <summary>
    /// Builds an object holding a T, as a scene holds it: the object is built inactive, every
    /// engine-type field that the scene would fill (objects, transforms, engine components,
    /// clips, sprites) gets its own object, setup sets the rest, and then the object is activated
    /// so that Awake and OnEnable see a complete scene. Fields of the game's own classes are left
    /// to setup.
    /// </summary>
    public static T Make<T>(Action<T> setup = null, string name = null, bool active = true) where T : Component
    {
        var go = new GameObject(name ?? typeof(T).Name);
        go.SetActive(false);
        T c = go.AddComponent<T>();
        Fill(c);
        setup?.Invoke(c);
        if (active) go.SetActive(true);
        return c;
    }

    /// <summary>Gives each empty engine-type field of c a new object of its own.</summary>
    public static void Fill(Component c)
    {
        for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                if (f.GetValue(c) is UnityEngine.Object o && o) continue;
                object value = New(f.FieldType, f.Name);
                if (value != null) f.SetValue(c, value);
            }
    }

    static object New(Type type, string name)
    {
        if (!typeof(UnityEngine.Object).IsAssignableFrom(type) || type.Assembly != typeof(GameObject).Assembly) return null;
        if (type == typeof(GameObject)) return new GameObject(name);
        if (type == typeof(Transform)) return new GameObject(name).transform;
        if (typeof(Transform).IsAssignableFrom(type) || type.IsAbstract) return null;
        if (typeof(Component).IsAssignableFrom(type)) return new GameObject(name).AddComponent(type);
        return Activator.CreateInstance(type);
    }

    /// <summary>An object with a collider, tag and layer, for contacts through Host.Touch.</summary>
    public static BoxCollider2D Body(string tag = "Untagged", int layer = 0, bool trigger = false, string name = null)
    {
        var go = new GameObject(name ?? tag) { tag = tag, layer = layer };
        var col = go.AddComponent<BoxCollider2D>();
        col.isTrigger = trigger;
        return col;
    }

    /// <summary>A main camera, as every level holds one.</summary>
    public static Camera MainCamera()
    {
        var go = new GameObject("Main Camera") { tag = "MainCamera" };
        return go.AddComponent<Camera>();
    }
}
