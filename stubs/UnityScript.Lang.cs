// A small working replacement for the members of the UnityScript runtime that src/ calls (no
// package serves it): its Array and the runtime services for late-bound calls, by reflection.
using System;
using System.Collections;
using System.Reflection;
using Boo.Lang.Runtime;

namespace UnityScript.Lang
{
    [Serializable]
    public class Array : ArrayList
    {
        public Array()
        {
        }

        public Array(IEnumerable items)
        {
            foreach (object item in items) Add(item);
        }

        public int length
        {
            get { return Count; }
        }

        /// <summary>
        /// Appends the value and returns the new length.
        /// </summary>
        public int Push(object value)
        {
            Add(value);
            return Count;
        }

        public object Pop()
        {
            object last = this[Count - 1];
            RemoveAt(Count - 1);
            return last;
        }
    }

    public static class UnityRuntimeServices
    {
        public abstract class ValueTypeChange
        {
            public object value;

            public abstract void Propagate();
        }

        public class MemberValueTypeChange : ValueTypeChange
        {
            private object target;

            private string member;

            public MemberValueTypeChange(object target, string member, object value)
            {
                this.target = target;
                this.member = member;
                this.value = value;
            }

            public override void Propagate()
            {
                RuntimeServices.SetProperty(target, member, value);
            }
        }

        /// <summary>
        /// A changed struct is a copy, so it is written back into its owner's member; a reference
        /// already points at the owner's own object and is left alone.
        /// </summary>
        public static void PropagateValueTypeChanges(ValueTypeChange[] changes)
        {
            foreach (ValueTypeChange change in changes)
                if (change.value is ValueType) change.Propagate();
        }

        /// <summary>
        /// Calls a static method when the target is a Type, else an instance method.
        /// </summary>
        public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
        {
            if (target is Type type) return type.InvokeMember(name, BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static, null, null, args);
            return target.GetType().InvokeMember(name, BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, target, args);
        }

        public static object GetProperty(object target, string name)
        {
            return target.GetType().InvokeMember(name, BindingFlags.GetProperty | BindingFlags.GetField | BindingFlags.Public | BindingFlags.Instance, null, target, null);
        }

        public static Type GetTypeOf(object value)
        {
            return value == null ? null : value.GetType();
        }

        public static IEnumerator GetEnumerator(object value)
        {
            return ((IEnumerable)value).GetEnumerator();
        }

        /// <summary>
        /// Writes a changed loop variable back into its collection; the loops in src/ never assign
        /// theirs, so there is nothing to write.
        /// </summary>
        public static void Update(IEnumerator enumerator, object newValue)
        {
        }
    }
}
