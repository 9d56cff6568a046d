/*
 * Exposes a public method that plays the dog picture break sound through SoundEffectsManager.
 */
using System;

using UnityEngine;

using ZENNOVEX.Manager;


namespace ZENNOVEX.Interaction.Object
{
    public class DogPictureEventsHandler : MonoBehaviour
    {
        public void PlayBreakSound()
        {
            SoundEffectsManager.PlayDogPictureBreakClip();
        }
    }
}
