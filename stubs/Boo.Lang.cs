// A small working replacement for the members of the Boo runtime that src/ calls (no package
// serves it): the Hash type, the duck-typing marker, and the runtime services that carry out
// Boo's rules for equality, truth, operators and late-bound calls by reflection.
using System;
using System.Collections;
using System.Reflection;

namespace Boo.Lang
{
    [Serializable]
    public class Hash : Hashtable
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public class DuckTypedAttribute : Attribute
    {
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        private static bool IsNumber(object value)
        {
            return value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint
                || value is long || value is ulong || value is float || value is double || value is decimal;
        }

        /// <summary>
        /// Numbers compare by value whatever their types, so a float 0 equals an int 0.
        /// </summary>
        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (lhs == null || rhs == null) return lhs == rhs;
            if (IsNumber(lhs) && IsNumber(rhs)) return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
            return lhs.Equals(rhs);
        }

        public static object GetSlice(object target, string name, object[] args)
        {
            return ((IDictionary)target)[args[0]];
        }

        public static bool ToBool(object value)
        {
            if (value == null) return false;
            if (value is bool) return (bool)value;
            if (IsNumber(value)) return Convert.ToDouble(value) != 0;
            return true;
        }

        /// <summary>
        /// A string on either side concatenates; two numbers are computed in double, and two ints
        /// stay an int.
        /// </summary>
        public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
        {
            if (operatorName == "op_Addition" && (lhs is string || rhs is string)) return string.Concat(lhs, rhs);
            if (!IsNumber(lhs) || !IsNumber(rhs)) throw new InvalidOperationException(operatorName + " is not defined for " + lhs + " and " + rhs);
            double a = Convert.ToDouble(lhs), b = Convert.ToDouble(rhs);
            switch (operatorName)
            {
                case "op_GreaterThan": return a > b;
                case "op_LessThanOrEqual": return a <= b;
            }
            double result = operatorName == "op_Addition" ? a + b : operatorName == "op_Subtraction" ? a - b : throw new NotSupportedException(operatorName);
            if (lhs is int && rhs is int) return checked((int)result);
            return result;
        }

        public static string op_Addition(string lhs, object rhs)
        {
            return lhs + rhs;
        }

        public static float UnboxSingle(object value)
        {
            return Convert.ToSingle(value);
        }

        public static object Coerce(object value, Type toType)
        {
            return toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
        }

        public static void SetProperty(object target, string name, object value)
        {
            target.GetType().InvokeMember(name, BindingFlags.SetProperty | BindingFlags.SetField | BindingFlags.Public | BindingFlags.Instance, null, target, new object[] { value });
        }

        public static object InvokeCallable(object target, object[] args)
        {
            return ((Delegate)target).DynamicInvoke(args);
        }
    }
}
