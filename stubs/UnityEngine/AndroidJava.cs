// Stand-in for Unity's Android bridge AndroidJavaObject, AndroidJavaClass and AndroidJavaProxy
// (no Java VM here): a Java class name maps to a .NET stand-in type in this assembly; calls, static
// fields and proxy callbacks are reached by name through reflection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>
        /// Only these two Java class names resolve in this stub, and any other name throws from
        /// FindClass; Unity finds any class on the Java side.
        /// </summary>
        static readonly Dictionary<string, Type> classes = new Dictionary<string, Type>
        {
            { "java.util.HashMap", typeof(Java.HashMap) },
            { "com.unity3d.player.UnityPlayer", typeof(Java.UnityPlayer) },
        };
        const BindingFlags Instance = BindingFlags.Public | BindingFlags.Instance;
        const BindingFlags Static = BindingFlags.Public | BindingFlags.Static;

        protected readonly Type type;
        readonly object target;

        public AndroidJavaObject(string className, params object[] args)
        {
            type = FindClass(className);
            target = Activator.CreateInstance(type, args.Select(Unwrap).ToArray());
        }
        protected AndroidJavaObject(Type type) { this.type = type; }
        AndroidJavaObject(object target, Type type) { this.target = target; this.type = type; }

        protected static Type FindClass(string className)
        {
            Type type;
            // Unity throws an AndroidJavaException for a missing class; this stub throws a plain
            // Exception that carries the Java message.
            if (!classes.TryGetValue(className, out type)) throw new Exception("java.lang.ClassNotFoundException: " + className);
            return type;
        }

        public void Call(string methodName, params object[] args) { Invoke(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return Convert<T>(Invoke(methodName, args)); }

        public T GetStatic<T>(string fieldName)
        {
            var field = type.GetField(fieldName, Static);
            var prop = field == null ? type.GetProperty(fieldName, Static) : null;
            if (field == null && prop == null) throw new Exception("java.lang.NoSuchFieldError: " + type.Name + "." + fieldName);
            return Convert<T>(field != null ? field.GetValue(null) : prop.GetValue(null));
        }

        /// <summary>
        /// Empty in this stub; Unity's Dispose releases the object's Java reference.
        /// </summary>
        public void Dispose() { }

        // Picks the method of that name whose parameters take the arguments; AndroidJavaObject arguments pass their object.
        object Invoke(string methodName, object[] args)
        {
            args = (args ?? new object[0]).Select(Unwrap).ToArray();
            foreach (var m in type.GetMethods(Instance).Where(m => m.Name == methodName))
            {
                var ps = m.GetParameters();
                if (ps.Length == args.Length && ps.Zip(args, (p, a) => a == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(a)).All(ok => ok))
                    return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            throw new Exception("java.lang.NoSuchMethodError: " + type.Name + "." + methodName);
        }

        static object Unwrap(object arg) { var o = arg as AndroidJavaObject; return o != null ? o.target : arg; }

        static T Convert<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return value == null ? default(T) : (T)(object)new AndroidJavaObject(value, value.GetType());
            return value == null ? default(T) : (T)value;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(FindClass(className)) { }
    }

    public class AndroidJavaProxy
    {
        /// <summary>
        /// The interface name is ignored in this stub; Unity looks up that Java interface.
        /// </summary>
        public AndroidJavaProxy(string javaInterface) { }

        // Java calls an interface method: the subclass's method of that name (private too) runs.
        public virtual object Invoke(string methodName, object[] args)
        {
            var m = GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
            if (m == null) throw new Exception("java.lang.NoSuchMethodError: " + GetType().Name + "." + methodName);
            return m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
