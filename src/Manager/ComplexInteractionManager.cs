/*
 * Answers whether an object with one interaction id may act on an object with another, using a
 * table set up in the inspector. Awake turns the serialized checkers into a dictionary keyed by
 * each checker's Id. CheckComplexInteraction then looks up the acting object's id and scans that
 * checker's list for the target's id. It must not run before Awake.
 */
using ZENNOVEX.Tools;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZENNOVEX.Manager
{
    public class ComplexInteractionManager : Singleton<ComplexInteractionManager>
    {
        [Serializable]
        public class ComplexInteractionChecker
        {
            [SerializeField] private int id = 0;
            [SerializeField] private int[] interactableById = null;

            public int Id { get { return id; } }

            public bool HasInteractionWithId(int interactableId)
            {
                // This is a linear scan; the list's order does not affect the result.
                for (int i = interactableById.Length - 1; i >= 0; i--)
                {
                    if (interactableId == interactableById[i])
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        [SerializeField] private ComplexInteractionChecker[] complexInteractionsCheckers = null;

        private Dictionary<int, ComplexInteractionChecker> complexInteractionsCheckersDictionary = null;

        #region Static Methods

        public static bool CheckComplexInteraction(int interacted, int interacter)
        {
            // An unknown acting id is logged and treated as "no interaction" rather than throwing.
            if (!Instance.complexInteractionsCheckersDictionary.ContainsKey(interacter))
            {
                Debug.Log($"Interaction with id {interacter} is not a key of the complex interactions dictionary.");
                return false;
            }

            // For example, a checker with Id 3 and list {6, 15} gives true for (6, 3), false for
            // (7, 3), and a logged false for (6, 4).
            return Instance.complexInteractionsCheckersDictionary[interacter].HasInteractionWithId(interacted);
        }

        #endregion

        #region Inherited Methods

        protected override void Awake()
        {
            base.Awake();

            complexInteractionsCheckersDictionary = new Dictionary<int, ComplexInteractionChecker>();

            for (int i = complexInteractionsCheckers.Length - 1; i >= 0; i--)
            {
                // Dictionary.Add throws on a repeated key, so two checkers with the same Id stop
                // Awake at that entry.
                complexInteractionsCheckersDictionary.Add(complexInteractionsCheckers[i].Id, complexInteractionsCheckers[i]);
            }
        }

        #endregion
    }
}
