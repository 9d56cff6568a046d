using RenveDex.Extensions;
using System.Collections.Generic;
using UnityEngine;

namespace RenveDex
{
  /// <summary>
  /// Manages a pool of objects. Supports ANY object that has the [Poolable] script attached to it.
  /// </summary>
  public class Pool : MonoBehaviour
  {
    public static Pool Instance;
    private Transform m_Transform;
    private Dictionary<int, Queue<Poolable>> _pools = new Dictionary<int, Queue<Poolable>>();

    [Header("POOLED OBJECTS")]
    [SerializeField] private PoolableDatas[] _objectsToPool;

    private void Initialize()
    {
      foreach (PoolableDatas data in _objectsToPool)
      {
        // Ensure the object is valid
        if (data.Object == null)
        {
          Debug.LogError("Pool ERROR: Trying to create a pool of a null object.");
          continue;
        }

        // Ensure the pool size is at least 1
        else if (data.PoolSize <= 0)
        {
          Debug.LogError($"Pool ERROR: Trying to create a pool containing {data.PoolSize} object, make sure it contains at least 1.");
          continue;
        }

        // Ensure the pool doesn't already exist
        if (_pools.ContainsKey(data.Object.GetInstanceID()))
        {
          Debug.LogWarning("Pool WARNING: Trying to create a pool of an object that has already been pooled.");
          continue;
        }

        // Create the pool
        CreatePool(data.Object, data.PoolSize);
      }
    }

    /// <summary>
    /// Creates a new pool of the provided object, given the provided size i.e. instantiates the object n amount of times, disables them and stores them in a queue
    /// </summary>
    /// <param name="poolable">Base object</param>
    /// <param name="size">Pool size</param>
    private void CreatePool(Poolable poolable, int size)
    {
      // Create a queue
      Queue<Poolable> objects = new Queue<Poolable>();
      
      // Fill it with Poolable objects
      for (int i = 0; i < size; i++)
      {
        // Copies are parented under the pool so that DontDestroyOnLoad keeps them alive across
        // scene changes too.
        Poolable p = Instantiate(poolable, m_Transform);
        p.gameObject.SetActive(false); // disable the object
        objects.Enqueue(p); // Add it to the queue
      }

      // Keyed by the prefab's instance ID, so requests must pass the same prefab asset or
      // component used at set-up, not a spawned copy.
      _pools.Add(poolable.GetInstanceID(), objects); // Add the pool to the dictionary list
    }

    /// <summary>
    /// Re-assign back the pooled object to the Pool Manager
    /// </summary>
    public void ResetPoolableParent(Poolable poolable)
    {
      // Puts a copy back under the pool object, so it is kept across scene loads if a caller
      // reparented it.
      poolable.transform.SetParent(m_Transform);
    }

    /// <summary>
    /// Gets a pooled object of the given Poolable type
    /// </summary>
    public GameObject GetObject(Poolable poolable)
    {
      int id = poolable.GetInstanceID();
      if (!_pools.ContainsKey(id))
      {
        Debug.LogError("Pool ERROR: Trying to get a pooled object that has not been pooled!");
        return null;
      }

      // Loop is an extension from RenveDex.Extensions whose code is not shown here, so nothing is
      // claimed about how it picks the item. The same copy may be handed out again while still in
      // use, since copies are never returned to the queue.
      Poolable _item = _pools[id].Loop();
      _item.gameObject.SetActive(true);

      // Resets the pooled object
      _item.ResetPoolable();

      return _item.gameObject;
    }

    /// <summary>
    /// Gets a pooled object of the given Poolable type
    /// </summary>
    public GameObject GetObject(GameObject poolable)
    {
      Poolable p;
      if (poolable.TryGetComponent(out p))
        return GetObject(p);
      else
      {
        Debug.LogError("Pool ERROR: Trying to get a pooled object that is not a Poolable!");
        return null;
      }
    }

    /// <summary>
    /// Gets a pooled object of the given Poolable type along with the specified component
    /// </summary>
    public GameObject GetObject<T>(Poolable poolable, out T component)
    {
      component = default;
      GameObject o = GetObject(poolable);

      if (o == null)
        return null;

      // A missing component leaves component as null, but the object is still returned active.
      component = o.GetComponent<T>();

      return o;
    }

    /// <summary>
    /// Gets a pooled object of the given Poolable type along with the specified component
    /// </summary>
    public GameObject GetObject<T>(GameObject poolable, out T component)
    {
      component = default;
      GameObject o = GetObject(poolable);

      if (o == null)
        return null;

      component = o.GetComponent<T>();

      return o;
    }

    private void Awake()
    {
      // Create Singleton
      if (Instance != null)
      {
        // A second Pool in a later scene removes itself at once, so the first instance keeps its
        // pools and its Instance reference.
        DestroyImmediate(gameObject);
        return;
      }

      // Keep the Pool Container between scene transitions
      DontDestroyOnLoad(gameObject);

      Instance = this;
      m_Transform = transform;
      Initialize();
    }
  }
}
