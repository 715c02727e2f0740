// Stand-in for Unity's Android bridge (UnityEngine.AndroidJavaClass/AndroidJavaObject): a Java class
// name resolves to the C# stand-in of the same full name in this library (stubs/Engine/Android),
// whose members are called by name and argument count.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal readonly object target;
        internal readonly Type type;
        internal AndroidJavaObject(object target, Type type) { this.target = target; this.type = type; }

        protected object Invoke(string method, object[] args, BindingFlags flags)
        {
            // Picks the first public method with this name and argument count, whereas Unity
            // matches a JNI signature built from the argument types.
            MethodInfo m = type.GetMethods(BindingFlags.Public | flags).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m == null) throw new MissingMethodException(type.FullName, method);
            return m.Invoke(target, args);
        }
        public void Call(string method, params object[] args) { Invoke(method, args, BindingFlags.Instance); }
        public T Call<T>(string method, params object[] args) { return Wrap<T>(Invoke(method, args, BindingFlags.Instance)); }

        protected static T Wrap<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)(value == null ? null : new AndroidJavaObject(value, value.GetType()));
            return (T)value;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(null, Resolve(className)) { }
        static Type Resolve(string className)
        {
            Type t = typeof(AndroidJavaClass).Assembly.GetType(className);
            // Unity throws AndroidJavaException for an unknown class, not TypeLoadException.
            if (t == null) throw new TypeLoadException("no Java class " + className);
            return t;
        }
        public T CallStatic<T>(string method, params object[] args) { return Wrap<T>(Invoke(method, args, BindingFlags.Static)); }
        public void CallStatic(string method, params object[] args) { Invoke(method, args, BindingFlags.Static); }
        public T GetStatic<T>(string field)
        {
            MemberInfo m = type.GetMember(field, BindingFlags.Public | BindingFlags.Static).First();
            return Wrap<T>(m is FieldInfo ? ((FieldInfo)m).GetValue(null) : ((PropertyInfo)m).GetValue(null));
        }
    }
}
