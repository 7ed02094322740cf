// Stand-in for UnityEngine's MonoBehaviour: script components with coroutines and print.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public static void print(object message)
        {
            Debug.Log(message);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutine.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, 0);
            // A method that is not found leaves m null and throws here, where Unity logs an error
            // instead.
            return Coroutine.Start(this, (IEnumerator)m.Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            Coroutine.Stop(this, methodName, null);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Coroutine.Stop(this, null, routine);
        }
    }
}
