namespace Telnedex.Insight.Interop {

  public static class RotationDirectionsExtensions {

    /// <summary>
    /// The axis as the engine's rotateSTL command takes it: "x", "y" or "z".
    /// </summary>
    public static string ToCmdString(this RotationDirections direction) {
      return direction.ToString().ToLowerInvariant();
    }
  }
}
