namespace Telnedex.Insight.Interop {

  /// <summary>
  /// Class is internal to this library but returned from IInsightJob.
  /// </summary>
  internal class InsightJob : IInsightJob {
  }
}
