/*
 * Lets code that has no MonoBehaviour of its own run coroutines: Start creates one hidden host
 * object the first time it is called and starts every coroutine on that host.
 */
using UnityEngine;
using System.Collections;


namespace I2
{   
    public class CoroutineManager : MonoBehaviour
    {
        public static Coroutine Start (IEnumerator coroutine)
        {
            if (mInstance == null)
            {
                GameObject go = new GameObject("_Coroutiner");              
                go.hideFlags = HideFlags.HideAndDontSave;
                mInstance = go.AddComponent<CoroutineManager>();
                // In play mode the host is kept across scene loads; outside play mode this step is
                // skipped.
                if (Application.isPlaying)
                    GameObject.DontDestroyOnLoad(go);
            }
            return mInstance.StartCoroutine (coroutine);
        }
        private static CoroutineManager mInstance;
    }
}
