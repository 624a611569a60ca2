using System;
using System.Reflection;
using UnityEngine;

namespace Example {
    /// <summary>What the Unity editor does for a scene file: objects, components, Inspector values.</summary>
    public static class Build {
        /// <summary>A scene object (or a child of <paramref name="parent"/>) at a local position.</summary>
        public static GameObject Obj(string name, GameObject parent = null, Vector3 pos = default(Vector3), string tag = null) {
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.parent = parent.transform;
            go.transform.localPosition = pos;
            if (tag != null) go.tag = tag;
            return go;
        }

        /// <summary>Sets an Inspector field, public or private, by name.</summary>
        public static T Set<T>(T target, string field, object value) {
            for (Type t = target.GetType(); t != null; t = t.BaseType) {
                FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null) { f.SetValue(f.IsStatic ? null : target, value); return target; }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }
    }
}
