using UnityEngine;

namespace StarSharp
{
    /// <summary>
    /// The one T, made at first use on a new object named after T.
    /// </summary>
    public static class TSingleton<T> where T : MonoBehaviour
    {
        private static T _instance;

        public static T instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return _instance;
            }
        }
    }
}
