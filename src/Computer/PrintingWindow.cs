/*
 * A computer window whose first opening starts a per-frame print counter, which runs until
 * CancelPrinting is called and then, after one second, triggers the crash animation and printer
 * crash sound.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace ZENNOVEX.Computer
{
  public partial class PrintingWindow : ComputerWindow
  {
    [SerializeField]
    private CanvasGroup canvasGroup;
    [SerializeField]
    private Text printingProcessText;
    [SerializeField]
    private Animator crashAnimator;

    private bool firstOpening;
    private bool printing;
    private int printingsDone = 345;

    public void CancelPrinting()
    {
      printing = false;
    }

    public override void OpenClose()
    {
      // Flips alpha between 0 and 1, so 0 becomes 1 and 1 becomes 0.
      canvasGroup.alpha = 1f - canvasGroup.alpha;

      // Only the first call starts the coroutine; later calls just toggle visibility.
      if (!firstOpening)
      {
        firstOpening = true;
        printing = true;
        StartCoroutine(PrintCoroutine());
      }
    }

    private IEnumerator PrintCoroutine()
    {
      while(printing)
      {
        // The count starts at 345, so the first frame shows 346.
        printingsDone++;
        printingProcessText.text = string.Format(Constants.PrintingProcessFormatBase, printingsDone);
        yield return null;
      }

      yield return new WaitForSeconds(1f);
      crashAnimator.SetTrigger("Crash");
      Manager.SoundEffectsManager.PlayPrinterCrashClip(1f);
    }
  }
}
