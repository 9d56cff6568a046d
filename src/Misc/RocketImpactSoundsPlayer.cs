/*
 * Singleton that, while Play(true) is in effect, plays the rocket impact sound at randomised
 * intervals of baseOffset plus or minus randomOffset seconds, 0.5 to 0.9 s with the defaults.
 */
using System;

using UnityEngine;

using ZENNOVEX.Manager;
using ZENNOVEX.Tools;


namespace ZENNOVEX.Misc
{
    public class RocketImpactSoundsPlayer : Singleton<RocketImpactSoundsPlayer>
    {
        [SerializeField] private float baseOffset = 0.7f;
        [SerializeField] private float randomOffset = 0.2f;
        [SerializeField] private float volume = 0.6f;

        private float nextImpact;
        private bool playing;
        private float timer;



        public static void Play(bool value)
        {
            // Sets the flag on the shared Instance; the timer keeps its value while stopped.
            Instance.playing = value;
        }



        void Start()
        {
            // The first impact uses the unrandomised base delay.
            nextImpact = baseOffset;
        }

        void Update()
        {
            if (!playing)
            {
                return;
            }
            timer += Time.deltaTime;
            if (timer > nextImpact)
            {
                // The timer restarts at zero, dropping any overshoot past nextImpact.
                timer = 0;
                nextImpact = baseOffset + UnityEngine.Random.Range(-randomOffset, randomOffset);
                SoundEffectsManager.PlayRocketImpactClip(volume);
            }
        }
    }
}
