// Stand-in for UnityScript's runtime (UnityScript.Lang) and Boo's (Boo.Lang.Runtime), which the
// scripts converted from UnityScript call: the dynamic Array, parseInt and parseFloat, and the
// runtime's equality and unboxing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityScript.Lang
{
    /// <summary>A growing list of any values.</summary>
    public class Array : IEnumerable
    {
        readonly List<object> items = new List<object>();

        public Array(params object[] values) { items.AddRange(values); }

        public int length => items.Count;

        public int Push(object value)
        {
            items.Add(value);
            return items.Count;
        }

        public int push(object value) => Push(value);

        /// <summary>Setting past the end grows the array.</summary>
        public object this[int index]
        {
            get => items[index];
            set
            {
                while (items.Count <= index) items.Add(null);
                items[index] = value;
            }
        }

        public IEnumerator GetEnumerator() => items.ToList().GetEnumerator();

        public static implicit operator Array(System.Array values) => new Array(values.Cast<object>().ToArray());
    }

    public static class UnityBuiltins
    {
        public static int parseInt(string value) => int.Parse(value, CultureInfo.InvariantCulture);
        public static float parseFloat(string value) => float.Parse(value, CultureInfo.InvariantCulture);
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>Compares values, numbers by their value, so a boxed false equals false.</summary>
        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (lhs == null || rhs == null) return lhs == rhs;
            if (lhs is IConvertible && rhs is IConvertible && !(lhs is string) && !(rhs is string) && !(lhs is bool) && !(rhs is bool))
                return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) == Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
            return lhs.Equals(rhs);
        }

        public static float UnboxSingle(object value) => Convert.ToSingle(value, CultureInfo.InvariantCulture);
        public static bool UnboxBoolean(object value) => (bool)value;
    }
}
