/*
 * Serializable pairing of a Poolable object with the pool size associated with it.
 */
using System;

namespace RenveDex
{
  [Serializable]
  public struct PoolableDatas
  {
    public Poolable Object;
    public int PoolSize;
  }
}
