using System.Collections.Generic;
using UnityEngine;

namespace StarSharp
{
    /// <summary>
    /// A pool of GameObjects that sit under a root object of the pool's name while they wait.
    /// </summary>
    public class GameObjectCache
    {
        private readonly Transform _root;
        private readonly bool _hide;
        private readonly Stack<GameObject> _objects = new Stack<GameObject>();

        public GameObjectCache(string name, bool hide)
        {
            _root = new GameObject(name).transform;
            _hide = hide;
        }

        public void Add(GameObject go)
        {
            go.transform.parent = _root;
            if (_hide)
            {
                go.SetActive(false);
            }
            _objects.Push(go);
        }

        /// <summary>
        /// Takes one object out of the pool, active; null when the pool is empty.
        /// </summary>
        public GameObject Fetch()
        {
            if (_objects.Count == 0)
            {
                return null;
            }
            GameObject go = _objects.Pop();
            go.transform.parent = null;
            go.SetActive(true);
            return go;
        }
    }
}
