/*
 * Notifies DogPictureBreakManager that the paper reached the picture, then deactivates the paper
 * object.
 */
using UnityEngine;

using RenveDex;
using ZENNOVEX.Manager;


namespace ZENNOVEX.Misc
{
    public class PaperBreakingDogPicture : MonoBehaviour
    {
        public void OnPaperTouchedPicture()
        {
            DogPictureBreakManager.OnPictureTouchedByPaper();
            gameObject.SetActive(false);
        }
    }
}
