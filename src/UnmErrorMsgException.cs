using System;

namespace Telnedex.Insight.Interop {
  /// <summary>
  /// Note the exceptions have a Message string property
  /// that has the following form:
  /// error message
  /// where there's no (filename) component to the error message.
  /// </summary>
  /// <remarks>
  /// No stack trace is returned.
  /// I looked into this, and found that it would require substantive
  /// changes that I don't believe are warranted by the effort.
  /// Insight's C/TCL error generator tends not to put any stack
  /// in for internal (module/format) errors unless they occur
  /// when reading a command/script file.
  /// An additional problem is that the library function calls
  /// are always made by Insighth.cpp "touch_point" connections,
  /// which accept no TCL settings or returns.
  /// That said, I don't think that number-crunching functions
  /// will ever return an error due to C internals.
  /// e.g. I don't think that the number-returning functions could 
  /// return NaN or any garbage due to an internal C error
  /// (though the returns could be wrong numbers).
  /// </remarks>
  public class UnmErrorMsgException : UnmException {

    internal UnmErrorMsgException(String source, String message, String stack)
      : base(message) {
      base.Source = source;
      this.TclStack = stack;
    }

    public String TclStack { get; set; }

    /// <summary>
    /// An oversized-model message becomes the more specific subclass, so callers can catch it apart
    /// from other errors. The check is a substring match and is case-sensitive.
    /// </summary>
    internal static UnmErrorMsgException Parse(String sourceDLLName, String message, String stack) {
      UnmErrorMsgException ret = null;
      // A null message throws NullReferenceException here.
      if (message.Contains("STL model is oversized")) {
        ret = new UnmSTLOversizedException(sourceDLLName, message, stack);
      } else {
        ret = new UnmErrorMsgException(sourceDLLName, message, stack);
      }
      return ret;
    }
  }
}
