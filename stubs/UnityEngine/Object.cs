// Stand-in for the Unity engine: the base object with Unity's null rule, copies and scene look-ups.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;
        internal bool destroyed;
        string objectName = string.Empty;

        public virtual string name
        {
            get => objectName;
            set => objectName = value;
        }

        /// <summary>A destroyed object equals null and is false as a bool.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !alive(a);
            bool bNull = !alive(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => alive(o);

        static bool alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => id;

        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.instantiate(original, null, false, default);
        }

        /// <summary>The copy keeps the original's local position under the new parent.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Engine.instantiate(original, parent, false, default);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Engine.instantiate(original, null, true, position);
        }

        /// <summary>The object goes at the end of this frame, or once t seconds of scaled time have passed.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj)
            {
                Engine.destroyLater(obj, t);
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Object o in Engine.findAll(typeof(T)))
            {
                return (T)o;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (Object o in Engine.findAll(typeof(T)))
            {
                found.Add((T)o);
            }
            return found.ToArray();
        }

        /// <summary>The array's element type is the type asked for, so it can be cast to T[].</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>(Engine.findAll(type));
            Array array = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++)
            {
                array.SetValue(found[i], i);
            }
            return (Object[])array;
        }
    }
}
