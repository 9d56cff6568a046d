/*
 * Pooled paper plane that, on each pool reset, runs the base reset and then picks one of three
 * reset animator triggers and a randomised playback speed.
 */
using System;

using UnityEngine;

using RenveDex;


namespace ZENNOVEX.Misc
{
    public class PaperPlane : Poolable
    {
        [SerializeField] private float animatorSpeedVariance = 0.15f;

        private Animator paperPlaneAnimator = null;



        public override void ResetPoolable()
        {
            base.ResetPoolable();

            // Fetched on the first reset and reused afterwards.
            if (paperPlaneAnimator == null)
            {
                paperPlaneAnimator = GetComponent<Animator>();
            }

            // Integer Random.Range excludes its upper bound, so the trigger is Reset0, Reset1 or
            // Reset2.
            paperPlaneAnimator.SetTrigger(Constants.PaperPlaneResetAnimatorParameterPrefix + UnityEngine.Random.Range(0, 3).ToString());
            // With the default variance of 0.15 the speed lands between 0.85 and 1.15.
            paperPlaneAnimator.speed = 1.0f + UnityEngine.Random.Range(-animatorSpeedVariance, animatorSpeedVariance);
        }



        private static class Constants
        {
            public const string PaperPlaneResetAnimatorParameterPrefix = "Reset";
        }
    }
}
