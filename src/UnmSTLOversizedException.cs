namespace Telnedex.Insight.Interop {

  /// <summary>
  /// Errors of this special type indicate the STLs are too big for the machine.
  /// </summary>
  public class UnmSTLOversizedException : UnmErrorMsgException {

    /// <summary>
    /// Raised only by Parse, when the message contains "STL model is oversized".
    /// </summary>
    internal UnmSTLOversizedException(string source, string message, string stack)
      : base(source, message, stack) {
    }
  }
}
