/*
 * Shakes the camera this component sits on by rebuilding its pose every frame from the pose
 * captured in Awake plus the offset returned by a Shake evaluator. AddTrauma and SetTrauma feed
 * that evaluator from anywhere through the singleton. Because Update overwrites position and
 * rotation each frame, any other movement of this transform is lost.
 */
using UnityEngine;

using System;
using RenveDex;
using ZENNOVEX.Tools;

namespace ZENNOVEX.Manager
{
    public class CameraShakeManager : Singleton<CameraShakeManager>
    {
        [SerializeField] private Shake.ShakeSettings settings = Shake.ShakeSettings.Default;

        private Vector3 cameraInitialPosition;
        private Quaternion cameraInitialRotation;
        private Transform cameraTransform;

        private Shake shakeEvaluator;

        #region Static Methods

        public static void AddTrauma(float trauma)
        {
            Instance.shakeEvaluator.AddTrauma(trauma);
        }

        public static void SetTrauma(float trauma)
        {
            Instance.shakeEvaluator.SetTrauma(trauma);
        }

        #endregion

        #region Inherited Methods

        protected override void Awake()
        {
            base.Awake();

            cameraTransform = transform;
            // The rest pose is captured once, so moving the camera later through other code has no
            // lasting effect.
            cameraInitialPosition = cameraTransform.position;
            cameraInitialRotation = cameraTransform.rotation;

            shakeEvaluator = new Shake(settings);
        }

        #endregion

        #region Miscellaneous Methods

        private void DoShake()
        {
            Tuple<Vector3, Quaternion> shakeTransform = shakeEvaluator.Evaluate(cameraTransform);
            if (shakeTransform == null)
            {
                // A null result is treated as no offset, which snaps the camera back exactly to
                // its rest pose.
                shakeTransform = new Tuple<Vector3, Quaternion>(Vector3.zero, Quaternion.identity);
            }

            cameraTransform.position = cameraInitialPosition + shakeTransform.Item1;
            // Rotations are composed by multiplying, so the shake rotation is applied on top of
            // the initial rotation rather than replacing it.
            cameraTransform.rotation = cameraInitialRotation * shakeTransform.Item2;
        }

        private void Update()
        {
            DoShake();
        }

        #endregion
    }
}
