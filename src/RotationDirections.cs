namespace Telnedex.Insight.Interop {

  /// <summary>
  /// The axis an STL model is turned about.
  /// </summary>
  public enum RotationDirections {
    X,
    Y,
    Z
  }
}
