/*
 * Turns the mouse position into a world point on the z = 0 plane through a singleton camera
 * reference.
 */
using UnityEngine;
using ZENNOVEX.Tools;

namespace ZENNOVEX.Manager
{
    public class MouseManager : Singleton<MouseManager>
    {
        //PUBLICS////////////////////////
        public static Vector3 GetMouseWorldPosition()
        {
            // If no camera was assigned, Camera.main is used and kept for later calls.
            if (Instance.mainCamera == null)
            {
                Instance.mainCamera = Camera.main;
            }

            Vector3 mouseScreenPosition = Instance.mainCamera.ScreenToWorldPoint(Input.mousePosition);
            // Dropping z keeps the point on the 2D play plane.
            mouseScreenPosition.z = 0;
            return mouseScreenPosition;
        }
        ////////////////////////PUBLICS
        //SERIALIZED PRIVATES/////////////////////
        [SerializeField] private Camera mainCamera;
        /////////////////////SERIALIZED PRIVATES
    }
}
