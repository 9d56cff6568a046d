using System.Collections.Generic;

namespace RenveDex.Extensions
{
  public static class QueueExtensions
  {
    /// <summary>
    /// Takes the front item, puts it back at the end and returns it, so items come in turn.
    /// </summary>
    public static T Loop<T>(this Queue<T> queue)
    {
      T item = queue.Dequeue();
      queue.Enqueue(item);
      return item;
    }
  }
}
