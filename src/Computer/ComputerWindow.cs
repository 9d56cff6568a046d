/*
 * Toggles a window by flipping its game object's active state.
 */
using UnityEngine;

namespace ZENNOVEX.Computer
{
    public class ComputerWindow : MonoBehaviour
    {
        public virtual void OpenClose()
        {
            gameObject.SetActive(!gameObject.activeSelf);
        }
    }
}
