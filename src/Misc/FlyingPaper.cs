/*
 * Pooled flying paper that, each time the pool resets it, picks one of three reset animator
 * triggers at random and a randomised playback speed.
 */
using System;

using UnityEngine;

using RenveDex;


namespace ZENNOVEX.Misc
{
    public class FlyingPaper : Poolable
    {
        [SerializeField] private float animatorSpeedVariance = 0.15f;

        private Animator flyingPaperAnimator = null;



        public override void ResetPoolable()
        {
            // Fetched on the first reset and reused afterwards.
            if (flyingPaperAnimator == null)
            {
                flyingPaperAnimator = GetComponent<Animator>();
            }

            // Integer Random.Range excludes its upper bound, so the trigger is Reset0, Reset1 or
            // Reset2.
            flyingPaperAnimator.SetTrigger(Constants.PaperPlaneResetAnimatorParameter + UnityEngine.Random.Range(0, 3).ToString());
            // With the default variance of 0.15 the speed lands between 0.85 and 1.15.
            flyingPaperAnimator.speed = 1.0f + UnityEngine.Random.Range(-animatorSpeedVariance, animatorSpeedVariance);
        }



        private static class Constants
        {
            public const string PaperPlaneResetAnimatorParameter = "Reset";
        }
    }
}
