using System.Collections;
using UnityEngine;

using ZENNOVEX.Tools;
using RenveDex.Mathematics;

namespace ZENNOVEX.Manager
{
    /// <summary>
    /// Loops one track at a time on its source.
    /// </summary>
    public class MusicManager : Singleton<MusicManager>
    {
        [SerializeField] private AudioSource musicSource = null;
        [SerializeField] private AudioClip[] tracks = null;

        private Coroutine fade;

        #region Static Methods

        public static void PlayMusic(int index, float volume)
        {
            Instance.StopFade();

            Instance.musicSource.clip = Instance.tracks[index];
            Instance.musicSource.loop = true;
            Instance.musicSource.volume = volume;
            Instance.musicSource.Play();
        }

        /// <summary>
        /// Fades the current track to silence, then stops it.
        /// </summary>
        public static void FadeOutMusic(float duration, EasingCurve curve)
        {
            Instance.StopFade();
            Instance.fade = Instance.StartCoroutine(Instance.FadeOutMusicCoroutine(duration, curve));
        }

        #endregion

        #region Miscellaneous Methods

        private IEnumerator FadeOutMusicCoroutine(float duration, EasingCurve curve)
        {
            float initVolume = musicSource.volume;

            for (float t = 0f; t < duration; t += Time.deltaTime)
            {
                musicSource.volume = (1f - Easing.Ease(curve, t / duration)) * initVolume;
                yield return null;
            }

            musicSource.volume = 0f;
            musicSource.Stop();
            fade = null;
        }

        private void StopFade()
        {
            if (fade != null)
            {
                StopCoroutine(fade);
                fade = null;
            }
        }

        #endregion
    }
}
