namespace Telnedex.Insight.Interop {

  /// <summary>
  /// Class is internal to this library but returned from IInsightVars.
  /// </summary>
  internal class InsightVars : IInsightVars {
  }
}
