/*
 * Implements a draggable USB key that disappears when dropped on id 15 and otherwise snaps back
 * silently, with no failed-release sound.
 */
using ZENNOVEX.Manager;
using UnityEngine;

namespace ZENNOVEX.Interaction.Object
{
    public class USBKey : DragAndDropInteraction
    {
        #region Inherited Methods

        protected override void OnInteractedSomething(int interactedId)
        {
            if (interactedId == 15)
            {
                gameObject.SetActive(false);
                return;
            }

            SetBackToInitialPositionAndRotation();
        }

        #endregion
    }
}
