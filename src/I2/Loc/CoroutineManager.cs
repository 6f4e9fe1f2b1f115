/*
 * Supplies one hidden MonoBehaviour through pInstance, created on first access. The host is never
 * passed to DontDestroyOnLoad, so once it is destroyed it compares equal to null and the next
 * access builds a new one.
 */
using UnityEngine;

namespace I2.Loc
{
    public class CoroutineManager : MonoBehaviour
    {
        private static CoroutineManager mInstance;

        public static CoroutineManager pInstance
        {
            get
            {
                if (mInstance == null)
                {
                    GameObject go = new GameObject("GoogleTranslation");
                    go.hideFlags = HideFlags.HideAndDontSave;
                    mInstance = go.AddComponent<CoroutineManager>();
                }
                return mInstance;
            }
        }
    }
}
