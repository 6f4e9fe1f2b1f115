/*
 * Exercises a GameObjectCache: Start fills the pool with ten instances of prefab, C fetches one
 * into _lastSpawnGameObject and D adds that object back to the pool.
 */
using UnityEngine;
using StarSharp;

public class TestObjectPool : MonoBehaviour {

    public GameObject prefab;

    private GameObjectCache _pool;
    private GameObject _lastSpawnGameObject;

    // Use this for initialization
    void Start () {
        CreateSinglePool();
    }

    private void CreateSinglePool()
    {
        _pool = new GameObjectCache("SinglePool",true);
        for (int i = 0; i <10 ; i++)
        {
            _pool.Add(Instantiate(prefab));
        }
    }


    private void SpawnFromPool()
    {
        _lastSpawnGameObject = _pool.Fetch();
    }

    // Update is called once per frame
    void Update ()
    {
        if(Input.GetKeyDown(KeyCode.C))
        {
            //对象池中取出一个对象
            SpawnFromPool();
        }

        // _lastSpawnGameObject is null until the first C press, and repeated D presses pass the
        // same object each time, because only the latest fetch is remembered.
        if (Input.GetKeyDown(KeyCode.D))
        {
            //将对象扔回对象池
            _pool.Add(_lastSpawnGameObject);
        }
	}
}
