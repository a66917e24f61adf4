namespace Telnedex.Insight.Interop {

  /// <summary>
  /// Turns and checks the STL model loaded in the Insight engine.
  /// </summary>
  public interface IInsightSTL {
    void RotateSTL(RotationDirections direction, float degrees);
    string StlFitsInEnvelope();
  }
}
