using System;
using UnityEngine;

using RenveDex;

namespace ZENNOVEX.Tools
{
    /// <summary>
    /// Shakes its transform around the pose saved in Awake with a trauma that does not decay.
    /// </summary>
    public class ConstantShaker : MonoBehaviour
    {
        [SerializeField] private Shake.ShakeSettings settings = Shake.ShakeSettings.Default;

        private Vector3 initialPosition;
        private Quaternion initialRotation;
        private Shake shakeEvaluator;
        private float trauma;

        #region Public Methods

        /// <summary>
        /// Zero stops the shake and puts the transform back at its start pose.
        /// </summary>
        public void SetTrauma(float trauma)
        {
            this.trauma = trauma;
        }

        #endregion

        #region Inherited Methods

        private void Awake()
        {
            initialPosition = transform.position;
            initialRotation = transform.rotation;

            shakeEvaluator = new Shake(settings);
        }

        private void Update()
        {
            // Set again each frame so the evaluator's decay never lowers it.
            shakeEvaluator.SetTrauma(trauma);

            Tuple<Vector3, Quaternion> shakeTransform = shakeEvaluator.Evaluate(transform);
            if (shakeTransform == null)
            {
                shakeTransform = new Tuple<Vector3, Quaternion>(Vector3.zero, Quaternion.identity);
            }

            transform.position = initialPosition + shakeTransform.Item1;
            transform.rotation = initialRotation * shakeTransform.Item2;
        }

        #endregion
    }
}
