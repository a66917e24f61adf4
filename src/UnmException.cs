namespace Telnedex.Insight.Interop {

  /// <summary>
  /// An error reported by one of the native engines; Source holds the engine's DLL name.
  /// </summary>
  public class UnmException : InteropException {
    internal UnmException(string message) : base(message) { }
  }
}
