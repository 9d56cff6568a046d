using UnityEngine;

namespace ZENNOVEX.Tools
{
    /// <summary>
    /// Static access to the one instance of a manager. The latest Awake wins, so a reloaded
    /// scene's object takes over from the destroyed one.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : Singleton<T>
    {
        public static T Instance { get; private set; }

        #region Inherited Methods

        protected virtual void Awake()
        {
            Instance = (T)this;
        }

        #endregion
    }
}
