/*
 * Holds the format string the printing window fills with its running print count.
 */
namespace ZENNOVEX.Computer
{
  public partial class PrintingWindow
  {
    private static class Constants
    {
      public const string PrintingProcessFormatBase = "Printing in progress ({0}/1485746).";
    }
  }
}
