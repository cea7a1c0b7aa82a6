// Small helpers for building the scenes in code, as the engine's editor would have laid them out.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Kit
{
    private static readonly List<GameObject> roots = new List<GameObject>();
    private static JObject data;

    private static readonly Type[] placeholders =
    {
        typeof(Text), typeof(Image), typeof(Button), typeof(Slider), typeof(Dropdown), typeof(InputField),
        typeof(GameObject), typeof(Transform), typeof(RectTransform), typeof(Sprite), typeof(AudioClip),
    };

    // The game data (weapons, fairies, quests, bosses, stages, timings, prices) by component.
    public static JObject Data
    {
        get { return data ??= JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "game.json"))); }
    }

    // A top-level object, kept inactive until the scene is complete, so that its scripts are set
    // before they wake.
    public static GameObject Root(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        roots.Add(go);
        return go;
    }

    public static GameObject Child(GameObject parent, string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    public static void ActivateAll()
    {
        foreach (GameObject go in roots) go.SetActive(true);
        roots.Clear();
    }

    public static Sprite Sprite(string name)
    {
        return UnityEngine.Sprite.Create(new Texture2D(100, 100) { name = name }, new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
    }

    public static List<Sprite> Sprites(string name, int count)
    {
        return Enumerable.Range(0, count).Select(i => Sprite(name + i)).ToList();
    }

    public static Button Button(GameObject parent, string name, UnityAction onClick = null)
    {
        GameObject go = Child(parent, name);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        Child(go, name).AddComponent<Text>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    // Applies this component's part of the game data, found under its type name (or the part given).
    public static T Apply<T>(T component, JToken part = null) where T : Component
    {
        part = part ?? Data[typeof(T).Name];
        if (part != null) JsonUtility.FromJsonOverwrite(part.ToString(), component);
        return component;
    }

    // Sets or reads a field the way the editor does, private serialized ones too.
    public static void Set(object target, string field, object value)
    {
        FieldOf(target.GetType(), field).SetValue(target, value);
    }

    public static T Get<T>(object target, string field)
    {
        return (T)FieldOf(target.GetType(), field).GetValue(target);
    }

    private static FieldInfo FieldOf(Type type, string field)
    {
        return type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) ?? FieldOf(type.BaseType, field);
    }

    // Gives each unset UI-typed reference a blank placeholder object named after the field, each
    // under a parent of its own.
    public static T Fill<T>(T component) where T : Component
    {
        for (Type t = component.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !placeholders.Contains(f.FieldType)) continue;
                if (f.GetValue(component) as UnityEngine.Object) continue;
                f.SetValue(component, Placeholder(component.gameObject, f.Name, f.FieldType));
            }
        }
        return component;
    }

    private static object Placeholder(GameObject owner, string name, Type type)
    {
        if (type == typeof(Sprite)) return Sprite(name);
        if (type == typeof(AudioClip)) return AudioClip.Create(name, 1, 1, 44100, false);
        GameObject go = type == typeof(RectTransform) ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        go.transform.SetParent(Child(owner, name + " Panel").transform, false);
        if (type == typeof(GameObject)) return go;
        if (type == typeof(Transform) || type == typeof(RectTransform)) return go.transform;
        if (type == typeof(Button))
        {
            go.AddComponent<Image>();
            Child(go, name).AddComponent<Text>();
        }
        return go.AddComponent(type);
    }
}
