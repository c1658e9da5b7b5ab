// Stand-in for the Unity engine's Instantiate: copies a whole hierarchy with its components and
// their serialized fields (public or [SerializeField]); references into the original hierarchy
// point at the clones, references elsewhere (prefabs, assets) stay as they are.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        private static readonly object Skip = new object();

        public static T Clone<T>(T original, Transform parent, bool worldPositionStays, Tuple<Vector3, Quaternion> placement) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = Shell(source, map);
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
            {
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, typeof(Component), map);
            }
            clone.name = source.name + "(Clone)";
            Transform t = clone.transform;
            bool building = EngineLoop.Building;
            EngineLoop.Building = true;
            if (parent != null && !worldPositionStays)
            {
                t.SetParent(parent, false);
            }
            else
            {
                t.localPosition = source.transform.position;
                t.localRotation = source.transform.rotation;
                if (parent != null) t.SetParent(parent, true);
            }
            if (placement != null)
            {
                t.position = placement.Item1;
                t.rotation = placement.Item2;
            }
            EngineLoop.Building = building;
            EngineLoop.Activate(clone);
            return (T)map[original];
        }

        private static GameObject Shell(GameObject source, Dictionary<Object, Object> map)
        {
            Transform transform = (Transform)Activator.CreateInstance(source.transform.GetType(), true);
            GameObject clone = new GameObject(source.name, transform, source.activeSelf);
            clone.tag = source.tag;
            map[source] = clone;
            map[source.transform] = transform;
            foreach (Component c in source.Components)
            {
                if (c is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(clone);
                map[c] = copy;
            }
            foreach (Transform child in source.transform)
            {
                GameObject childClone = Shell(child.gameObject, map);
                bool building = EngineLoop.Building;
                EngineLoop.Building = true;
                childClone.transform.SetParent(transform, false);
                EngineLoop.Building = building;
            }
            return clone;
        }

        private static void CopyFields(object source, object target, Type stopAt, Dictionary<Object, Object> map)
        {
            for (Type type = source.GetType(); type != null && type != stopAt && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
                    if (!serialized || f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    object value = CloneValue(f.GetValue(source), map);
                    if (value != Skip) f.SetValue(target, value);
                }
            }
        }

        private static object CloneValue(object value, Dictionary<Object, Object> map)
        {
            // A null field stays null in the clone, whereas Unity's serializer, which has no null
            // for a custom serializable class, gives such a field a new instance.
            if (value == null || value is string || value is ValueType) return value;
            Object o = value as Object;
            if (!ReferenceEquals(o, null))
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CloneValue(array.GetValue(i), map), i);
                return copy;
            }
            Type type = value.GetType();
            if (value is IList && type.IsGenericType)
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) list.Add(CloneValue(item, map));
                return list;
            }
            if (!type.IsSerializable || value is Delegate) return Skip;
            // The copy keeps the value's runtime type, so a derived instance survives here; Unity
            // rebuilds a plain serializable field as its declared type.
            object instance = Activator.CreateInstance(type, true);
            CopyFields(value, instance, typeof(object), map);
            return instance;
        }
    }
}
