using System;

namespace Telnedex.Insight.Interop {

  /// <summary>
  /// Errors that refer to a particular file have this exception.
  /// </summary>
  public class UnmFileErrorException : UnmErrorException {

    /// <summary>
    /// Adds the name of the file the error refers to on top of the script file and line.
    /// </summary>
    internal UnmFileErrorException(String source, String message
      , String sourceFile, int sourceLineNumber
      , String fileErrorFilename)
      : base(source, message, sourceFile, sourceLineNumber) {
      // This is the file the error is about, which can differ from SourceFile.
      this.FileErrorFilename = fileErrorFilename;
    }

    public String FileErrorFilename { get; set; }
  }
}
