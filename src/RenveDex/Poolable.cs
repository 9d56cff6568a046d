/*
 * Marks objects the pool can clone, with an overridable reset hook.
 */
using UnityEngine;

namespace RenveDex
{
  public class Poolable : MonoBehaviour
  {
    /// <summary>
    /// Pool.GetObject calls this after reactivating a copy; the default does nothing.
    /// </summary>
    public virtual void ResetPoolable()
    {
    }
  }
}
