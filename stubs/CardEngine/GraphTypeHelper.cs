// Stand-in for the card engine's GraphTypeHelper: how graph values are compared.
using System;
using System.Collections.Generic;

namespace TouhouCardEngine
{
    public static class GraphTypeHelper
    {
        /// <summary>Values equal by Equals, and numbers equal by value whatever their type (3 and 3L and 3.0).</summary>
        public static readonly IEqualityComparer<object> graphEqualityComparer = new GraphEqualityComparer();

        class GraphEqualityComparer : IEqualityComparer<object>
        {
            static bool isNumber(object value) => value is int || value is long || value is float || value is double
                || value is decimal || value is short || value is byte || value is uint || value is ulong || value is sbyte || value is ushort;

            public new bool Equals(object x, object y)
            {
                if (isNumber(x) && isNumber(y))
                    return Convert.ToDouble(x) == Convert.ToDouble(y);
                return object.Equals(x, y);
            }

            public int GetHashCode(object obj)
            {
                if (obj == null)
                    return 0;
                return isNumber(obj) ? Convert.ToDouble(obj).GetHashCode() : obj.GetHashCode();
            }
        }
    }
}
