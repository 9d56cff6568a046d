using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace RenveDex.DialogueSystem
{
  /// <summary>
  /// Shows a dialogue one sentence at a time in its box; the next button calls DisplayNextSentence.
  /// </summary>
  public class DialogueManager : MonoBehaviour
  {
    public static DialogueManager Instance;

    [SerializeField] private CanvasGroup dialogueBox;
    [SerializeField] private Text sentenceText;

    [Header("CALLED AFTER THE LAST SENTENCE")]
    [SerializeField] private UnityEvent onDialogueEnded;

    private Queue<string> sentences = new Queue<string>();

    /// <summary>
    /// Opens the box on the dialogue's first sentence.
    /// </summary>
    public void TriggerDialogue(Dialogue dialogue)
    {
      sentences.Clear();
      foreach (string sentence in dialogue.Sentences)
        sentences.Enqueue(sentence);

      ShowBox(true);
      DisplayNextSentence();
    }

    /// <summary>
    /// Shows the following sentence; after the last one the box closes and the end event fires.
    /// </summary>
    public void DisplayNextSentence()
    {
      if (sentences.Count == 0)
      {
        ShowBox(false);
        onDialogueEnded.Invoke();
        return;
      }

      sentenceText.text = sentences.Dequeue();
    }

    private void ShowBox(bool shown)
    {
      dialogueBox.alpha = shown ? 1f : 0f;
      dialogueBox.interactable = shown;
      dialogueBox.blocksRaycasts = shown;
    }

    private void Awake()
    {
      Instance = this;
    }
  }
}
