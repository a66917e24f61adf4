namespace Telnedex.Insight.Interop {

  /// <summary>
  /// Class is internal to this library but returned from IInsightPrinter.
  /// </summary>
  internal class InsightPrinter : IInsightPrinter {
  }
}
