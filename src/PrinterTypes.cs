namespace Telnedex.Insight.Interop {

  /// <summary>
  /// The machine type a build file is made for; Unknown when its text names no other.
  /// </summary>
  public enum PrinterTypes {
    Unknown,
    Desktop,
    Production
  }
}
