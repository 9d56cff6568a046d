/*
 * Singleton that plays the throw animation for one object chosen by id and resolves its hit on the
 * printer. Awake maps each configured entry by Id and hides its object; TriggerThrownAnimation
 * shows the chosen object, remembers its id and fires the Animator's Thrown trigger.
 * DisableObjectAfterThrowAnimation and OnPrinterHitByThrow then act on that remembered id, so they
 * must follow a successful TriggerThrownAnimation.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using ZENNOVEX.Interaction.Object;
using ZENNOVEX.Manager;
using ZENNOVEX.Tools;


namespace ZENNOVEX.Misc
{
    public class ThrownObject : Singleton<ThrownObject>
    {
        [Serializable]
        public class ThrownObjectSpriteByIndex
        {
            [SerializeField] private int id;
            [SerializeField] private GameObject gameObject;
            [SerializeField] private bool littleObject = true;
            [SerializeField] private AudioClip printerHitClip;

            public int Id
            {
                get
                {
                    return id;
                }
            }

            public GameObject GameObject
            {
                get 
                {
                    return gameObject;
                }
            }

            public bool LittleObject
            {
                get 
                {
                    return littleObject;
                }
            }

            public AudioClip PrinterHitClip
            {
                get 
                {
                    return printerHitClip;
                }
            }
        }



        [SerializeField] private ThrownObjectSpriteByIndex[] thrownObjects;
        [SerializeField] private Printer printer = null;

        private Animator animator = null;
        /// <summary>
        /// Set only by TriggerThrownAnimation; an unknown id leaves the previous value in place.
        /// </summary>
        private int lastThrownId;
        private Dictionary<int, ThrownObjectSpriteByIndex> thrownObjectsDictionary;



        public void DisableObjectAfterThrowAnimation()
        {
            // Requires lastThrownId to be a registered id, since the dictionary indexer throws
            // otherwise.
            thrownObjectsDictionary[lastThrownId]
                .GameObject
                    .SetActive(false);
        }

        public void OnPrinterHitByThrow()
        {
            // Little objects report to the little-object callback with 0.35 trauma; the others go
            // to the big-object callback with 0.45.
            if (thrownObjectsDictionary[lastThrownId].LittleObject)
            {
                StageManager.OnLastStageLittleObjectThrown();
                CameraShakeManager.AddTrauma(0.35f);
            }
            else
            {
                StageManager.OnLastStageBigObjectThrown();
                CameraShakeManager.AddTrauma(0.45f);
            }

            SoundEffectsManager.PlayAnySound(thrownObjectsDictionary[lastThrownId].PrinterHitClip, 1.0f);
            // Only the entry with id 19 also notifies the printer through OnExtinguisherHit.
            if (thrownObjectsDictionary[lastThrownId].Id == 19)
                printer.OnExtinguisherHit();
        }

        public static void TriggerThrownAnimation(int thrownObjectId)
        {
            ThrownObjectSpriteByIndex thrownObject;

            // Unknown ids are logged and ignored: no animation plays and lastThrownId is
            // unchanged.
            if (!Instance.thrownObjectsDictionary.TryGetValue(thrownObjectId, out thrownObject))
            {
                Debug.LogError(string.Format("ThrownObject ERROR: Id {0} was not found in the dictionary.", thrownObjectId));
                return;
            }

            Instance.lastThrownId = thrownObjectId;

            Instance.animator.SetTrigger("Thrown");
            thrownObject.GameObject.SetActive(true);
        }



        protected override void Awake()
        {
            base.Awake();

            animator = GetComponent<Animator>();

            thrownObjectsDictionary = new Dictionary<int, ThrownObjectSpriteByIndex>();

            // Dictionary.Add throws on a duplicate Id, so each entry needs a unique id; every
            // object starts hidden.
            for (int i = thrownObjects.Length - 1; i >= 0; --i)
            {
                thrownObjectsDictionary.Add(thrownObjects[i].Id, thrownObjects[i]);
                thrownObjects[i].GameObject.SetActive(false);
            }
        }
    }
}
