// Stand-in for Unity's Java bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy,
// AndroidJavaRunnable): a Java class name finds the stand-in class of that full name in stubs/.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
        readonly object instance;
        readonly Type type;

        public AndroidJavaObject(string className, params object[] args) : this(FindClass(className))
        {
            instance = Activator.CreateInstance(type, args.Select(Unwrap).ToArray());
        }

        protected AndroidJavaObject(Type type) { this.type = type; }

        internal AndroidJavaObject(object instance) { this.instance = instance; type = instance.GetType(); }

        internal static Type FindClass(string className)
        {
            string name = className.Replace('$', '+');
            Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(x => x != null);
            if (t == null) throw new Exception("java.lang.ClassNotFoundException: " + className);
            return t;
        }

        static object Unwrap(object o)
        {
            AndroidJavaObject j = o as AndroidJavaObject;
            return j != null ? j.instance : o;
        }

        internal static object Wrap(object value, Type wanted)
        {
            if (wanted == typeof(AndroidJavaObject)) return value == null ? null : new AndroidJavaObject(value);
            return value;
        }

        object Invoke(string methodName, object[] args)
        {
            MethodInfo m = type.GetMethods(All).FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
            if (m == null) throw new Exception("java.lang.NoSuchMethodError: " + methodName);
            return m.Invoke(m.IsStatic ? null : instance, args.Select(Unwrap).ToArray());
        }

        object Field(string fieldName)
        {
            FieldInfo f = type.GetField(fieldName, All);
            if (f != null) return f.GetValue(f.IsStatic ? null : instance);
            PropertyInfo p = type.GetProperty(fieldName, All);
            if (p == null) throw new Exception("java.lang.NoSuchFieldError: " + fieldName);
            return p.GetValue(instance);
        }

        public void Call(string methodName, params object[] args) { Invoke(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return (T)Wrap(Invoke(methodName, args), typeof(T)); }
        public T CallStatic<T>(string methodName, params object[] args) { return (T)Wrap(Invoke(methodName, args), typeof(T)); }
        public T Get<T>(string fieldName) { return (T)Wrap(Field(fieldName), typeof(T)); }
        public T GetStatic<T>(string fieldName) { return (T)Wrap(Field(fieldName), typeof(T)); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(FindClass(className)) { }
    }

    /// <summary>A C# object handed to Java as an implementation of the named interface.</summary>
    public class AndroidJavaProxy
    {
        public readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }

        /// <summary>Java calls back by method name; Java objects reach the proxy wrapped.</summary>
        public virtual object Invoke(string methodName, object[] args)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (m == null) throw new Exception("No such proxy method: " + methodName);
            ParameterInfo[] p = m.GetParameters();
            return m.Invoke(this, args.Select((a, i) => AndroidJavaObject.Wrap(a, p[i].ParameterType)).ToArray());
        }
    }
}
