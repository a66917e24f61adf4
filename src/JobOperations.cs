namespace Telnedex.Insight.Interop {

  /// <summary>
  /// The operation a progress report belongs to.
  /// </summary>
  public enum JobOperations {
    Spdq
  }
}
