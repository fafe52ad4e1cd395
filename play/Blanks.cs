using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary>
    /// The scene's cosmetic parts: every serialized reference to an engine object that the builder left null is
    /// filled with a blank object named after the field, as Unity's deserializer leaves no array or serializable
    /// class null. Art is blank.
    /// </summary>
    public static class Blanks
    {
        static readonly Assembly engine = typeof(GameObject).Assembly;
        static Sprite blankSprite;

        /// <summary>Where the blank of a field goes; null means under the script's own object.</summary>
        public static Func<Component, FieldInfo, Transform> parentOf = (c, f) => null;

        /// <summary>Fields ("Type.field") a prefab leaves empty on purpose: they stay null.</summary>
        public static readonly HashSet<string> keepNull = new HashSet<string>();

        public static Sprite Sprite => blankSprite ??= Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));

        /// <summary>A new object, with a RectTransform when it goes under a UI object.</summary>
        public static GameObject Make(string name, Transform parent)
        {
            var go = parent is RectTransform ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>Fills the blanks of the given scripts and of the scripts on the blank objects made for them.</summary>
        public static void Fill(IEnumerable<Component> components)
        {
            var queue = new Queue<Component>(components);
            var seen = new HashSet<Component>();
            while (queue.Count > 0)
            {
                Component c = queue.Dequeue();
                if (c == null || !seen.Add(c) || c.GetType().Assembly == engine) continue;
                foreach (FieldInfo f in Fields(c.GetType()))
                {
                    if (keepNull.Contains(f.DeclaringType.Name + "." + f.Name)) continue;
                    Transform parent = parentOf(c, f) ?? c.transform;
                    object value = FillValue(f.FieldType, f.GetValue(c), f.Name, parent, queue);
                    if (value != null) f.SetValue(c, value);
                }
            }
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t.Assembly != engine; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(HideInInspector)) && !f.IsNotSerialized)
                        list.Add(f);
            return list;
        }

        static bool Blankable(Type t) => t.Assembly == engine && typeof(UnityEngine.Object).IsAssignableFrom(t) && !t.IsAbstract;

        static object FillValue(Type type, object value, string name, Transform parent, Queue<Component> queue)
        {
            if (type.IsArray)
            {
                Type e = type.GetElementType();
                var array = (Array)value ?? Array.CreateInstance(e, 0);
                for (int i = 0; i < array.Length; i++)
                {
                    object item = FillValue(e, array.GetValue(i), name + i, parent, queue);
                    if (item != null) array.SetValue(item, i);
                }
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)value ?? (IList)Activator.CreateInstance(type);
                Type e = type.GetGenericArguments()[0];
                for (int i = 0; i < list.Count; i++)
                {
                    object item = FillValue(e, list[i], name + i, parent, queue);
                    if (item != null) list[i] = item;
                }
                return list;
            }
            if (value is UnityEngine.Object o && o != null) return null;
            if (!Blankable(type)) return null;
            if (type == typeof(Sprite)) return Sprite;
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(1, 1);
            if (type == typeof(AudioClip)) return AudioClip.Create(name, 0, 1, 44100, false);
            if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject)) return null;
            GameObject go = Make(name, parent);
            if (type == typeof(GameObject))
            {
                if (parent is RectTransform) go.AddComponent<Image>();
                return go;
            }
            if (type == typeof(Transform) || type == typeof(RectTransform)) return go.transform;
            return go.AddComponent(type);
        }
    }
}
