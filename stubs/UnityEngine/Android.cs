// Stand-in for the phone's Java bridge (Unity's AndroidJava* classes): there is no Java here.
// runOnUiThread runs the runnable; other calls print and return a stand-in object or the default.
using System;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        private readonly string _name;

        public AndroidJavaObject(string name) { _name = name; }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "runOnUiThread" && args.Length == 1 && args[0] is AndroidJavaRunnable runnable)
            {
                runnable();
                return;
            }
            Debug.Log("Java " + _name + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public T Call<T>(string methodName, params object[] args) => Answer<T>(methodName, args);

        public T GetStatic<T>(string fieldName) => Answer<T>(fieldName, new object[0]);

        public T CallStatic<T>(string methodName, params object[] args) => Answer<T>(methodName, args);

        private T Answer<T>(string member, object[] args)
        {
            Debug.Log("Java " + _name + "." + member + "(" + string.Join(", ", args) + ")");
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(_name + "." + member) : default(T);
        }

        public override string ToString() => _name;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
