/*
 * Phone keypad that builds up to four digits, shows them spaced out in a text field and turns them
 * into an integer on validation. ComposeNextNumber and DeleteLastNumber push and pop digits,
 * enabling the validation button only from three digits on. Validate raises OnNumberValidated,
 * asks PhoneDialManager to call the number, then resets the dial; Start performs a silent reset,
 * which also allocates the digit array, so the other methods rely on it having run.
 */
using UnityEngine;
using UnityEngine.UI;

using ZENNOVEX.Manager;


namespace ZENNOVEX.Interaction.PhoneDial
{
    public class PhoneDial : MonoBehaviour
    {
        public delegate void NumberValidatedEventHandler(int number);
        public event NumberValidatedEventHandler OnNumberValidated = null;

        [SerializeField] private Text fullNumberText = null;
        [SerializeField] private Button validationButton = null;

        /// <summary>
        /// Fixed four-slot buffer; only the first currentComposedNumberLength entries are
        /// meaningful.
        /// </summary>
        private int[] currentComposedNumber;
        private int currentComposedNumberLength;
        private string fullComposedNumber;



        public void ComposeNextNumber(int number)
        {
            // Digits past the fourth are ignored without a sound.
            if (currentComposedNumberLength == 4)
            {
                return;
            }

            currentComposedNumber[currentComposedNumberLength] = number;
            currentComposedNumberLength++;
            UpdateFullComposedNumberText();
            if (currentComposedNumberLength >= 3)
            {
                validationButton.interactable = true;
            }
            SoundEffectsManager.PlayPhoneDigitComposedClip(0.6f);
        }

        public void DeleteLastNumber()
        {
            if (currentComposedNumberLength == 0)
            {
                return;
            }

            currentComposedNumberLength--;
            // Clearing the slot keeps unused entries at 0.
            currentComposedNumber[currentComposedNumberLength] = 0;

            if (currentComposedNumberLength < 3)
            {
                validationButton.interactable = false;
            }

            UpdateFullComposedNumberText();
            SoundEffectsManager.PlayPhoneLastDigitDeletedClip();
        }

        public void CloseDial(bool callingSomeone)
        {
            PhoneDialManager.CloseDial(callingSomeone);
        }

        public void ResetDial(bool playSound = true)
        {
            currentComposedNumber = new int[4];
            currentComposedNumberLength = 0;
            fullNumberText.text = "";
            validationButton.interactable = false;
            UpdateFullComposedNumberText();
            if (playSound)
                SoundEffectsManager.PlayPhoneNumberErasedClip();
        }

        public void Validate()
        {
            int number = 0;

            // Weights each digit by its distance from the last one: digits 1,2,3 give 3 + 20 + 100
            // = 123, and a leading zero drops out, so 0,4,2 gives 42.
            for (int i = currentComposedNumberLength - 1; i >= 0; --i)
            {
                number += currentComposedNumber[i] * (int)Mathf.Pow(10, currentComposedNumberLength - 1 - i);
            }

            
            // Listeners see the number before PhoneDialManager acts on it and before the reset
            // clears the digits.
            OnNumberValidated?.Invoke(number);

            PhoneDialManager.TryToCallAtNumber(number);
            ResetDial();
        }



        private void Start()
        {
            ResetDial(false);
        }

        private void UpdateFullComposedNumberText()
        {
            fullComposedNumber = "";
            for (int i = 0; i < currentComposedNumberLength; ++i)
            {
                // Digits are joined with single spaces, so 1,2,3 displays as "1 2 3".
                fullComposedNumber += currentComposedNumber[i];
                if (i < currentComposedNumberLength - 1)
                {
                    fullComposedNumber += " ";
                }
            }
            fullNumberText.text = fullComposedNumber;
        }
    }
}
