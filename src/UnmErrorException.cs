using System;

namespace Telnedex.Insight.Interop {

  /// <summary>
  /// The exceptions will contain a Message property
  /// which has this form:
  /// file:line: error message (filename)
  /// where the last parenthesized note  is provided 
  /// only when the error has a file name component
  /// as part of its details.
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
  public class UnmErrorException : UnmException {

    /// <summary>
    /// Source holds the DLL name. The file and line fields locate the error in the engine's script.
    /// </summary>
    internal UnmErrorException(String source, String message, String sourceFile, int sourceLineNumber)
      : base(message) {
      base.Source = source;
      this.SourceFile = sourceFile;
      this.SourceLineNumber = sourceLineNumber;
    }

    /// <summary>
    /// File and line taken from the engine's error, as in the "file:line:" message form described
    /// above.
    /// </summary>
    public String SourceFile { get; set; }
    public int SourceLineNumber { get; set; }
  }
}
