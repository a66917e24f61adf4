namespace Telnedex.Insight.Interop {

  /// <summary>
  /// The kinds of value InsightUnits converts for display.
  /// </summary>
  public enum InsightUnitTypes {
    ProgressLengthUnits,
    ProgressVolumeUnits
  }
}
