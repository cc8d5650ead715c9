// Stand-in for the phone (UnityEngine.AndroidJavaClass and the Java classes it names): every static call
// is printed. Bazaar's BuyActivity always answers unpaid: on a later frame it sends PurhcaseFailed to the
// object named AndroidBridge, as the phone's UnitySendMessage would.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }

        public T GetStatic<T>(string fieldName) { return (T)Activator.CreateInstance(typeof(T), className + "." + fieldName); }

        public void CallStatic(string methodName, params object[] args)
        {
            Player.Out.WriteLine("android: " + className + "." + methodName + "(" + string.Join(", ", args.Select(a => a is bool ? a.ToString().ToLower() : a)) + ")");
            if (className == "com.bazaar.purchase.BuyActivity" && methodName == "OpenActivityForPurchase")
                Player.Later(0, null, () =>
                {
                    var bridge = GameObject.Find("AndroidBridge");
                    if (bridge != null) bridge.SendMessage("PurhcaseFailed", "canceled");
                });
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
