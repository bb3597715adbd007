// Stand-in for Unity's Android bridge and the game's Android activity with its ad SDK (a host and an
// ad service, not rebuilt): each call is printed and recorded; GameVideo1 answers as the Java side
// does when the rewarded video ends, with AdSuccessCallBack sent to "AndroidObj".
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public static readonly List<string> calls = new List<string>();

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("Android: " + methodName + "(" + string.Join(", ", args) + ")");
            calls.Add(methodName);
            if (methodName == "GameVideo1") GameObject.Find("AndroidObj").SendMessage("AdSuccessCallBack", args[0]);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject();
    }
}
