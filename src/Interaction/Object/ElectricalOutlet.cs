/*
 * Acts as a clickable switch for every active IPluggedObject found in the scene at Start. Each
 * click flips Plugged and then calls Plug or Unplug on every registered object, so lamps and
 * phones follow the outlet's state. It also swaps the outlet sprite and plays a matching sound.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

using ZENNOVEX.Tools;
using ZENNOVEX.Manager;

namespace ZENNOVEX.Interaction.Object
{
    public class ElectricalOutlet : ClickInteraction
    {
        public bool Plugged { get; private set; }

        [SerializeField] private Sprite pluggedSprite = null;
        [SerializeField] private Sprite unpluggedSprite = null;

        /// <summary>
        /// This list is filled once in Start, so objects created or activated later are never
        /// registered.
        /// </summary>
        private List<IPluggedObject> pluggedObjects = new List<IPluggedObject>();

        #region Core Methods

        public override void Interact(SimpleInteraction interacter)
        {
            if (!CanBeInteracted(interacter == null)) { return; }
            base.Interact(interacter);

            Plugged = !Plugged;

            // The order does not matter here; every entry receives the same call for the new
            // state.
            for (int i = pluggedObjects.Count - 1; i >= 0; i--)
            {
                if (Plugged)
                {
                    pluggedObjects[i].Plug();
                }
                else
                {
                    pluggedObjects[i].Unplug();
                }
            }

            ShowInteractabilityFeedback();
            // The sprite is set after the feedback call, so the feedback step cannot leave the old
            // sprite showing.
            InteractionSpriteRenderer.sprite = (Plugged) ? pluggedSprite : unpluggedSprite;

            if (Plugged)
            {
                SoundEffectsManager.PlayElectricalOutletPluggedClip(0.7f);
            }
            else
            {
                SoundEffectsManager.PlayElectricalOutletUnpluggedClip(1f);
            }
        }

        #endregion

        #region Inherited Methods

        protected override void Start()
        {
            base.Start();

            // FindObjectsOfType skips inactive objects by default, so only plugged devices active
            // at Start are collected.
            MonoBehaviour[] objectsToScan = FindObjectsOfType<MonoBehaviour>();
            foreach (IPluggedObject pluggedObject in objectsToScan.OfType<IPluggedObject>())
            {
                pluggedObjects.Add(pluggedObject);
            }

            // The outlet starts plugged, which matches the Plugged = true defaults of Lamp and
            // Phone.
            Plugged = true;
        }

        #endregion
    }
}
