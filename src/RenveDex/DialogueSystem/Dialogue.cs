using System;

namespace RenveDex.DialogueSystem
{
  /// <summary>
  /// Serializable so dialogues can be written in the Unity inspector.
  /// </summary>
  [Serializable]
  public class Dialogue
  {
    public string[] Sentences;
  }
}
