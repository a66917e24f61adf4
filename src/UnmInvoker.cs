using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Text.RegularExpressions;

namespace Telnedex.Insight.Interop {

  /// <summary>
  /// Calls one native engine, one call at a time, and turns the error the engine leaves in its
  /// errorMsg and errorInfo variables into the library's exceptions.
  /// </summary>
  internal abstract class UnmInvoker {

    // "file:line: message", with " (filename)" at its end when the error is about a file.
    private static readonly Regex errorForm = new Regex(
      @"^(?<file>[^:]+):(?<line>\d+): .*?(?: \((?<filename>[^()]*)\))?$", RegexOptions.Singleline);

    private readonly object callLock = new object();

    /// <summary>
    /// Set once a native call itself has thrown (library or entry point missing, crash).
    /// </summary>
    public bool FatalError { get; private set; }

    protected abstract string SourceDLL { get; }
    protected abstract APIDelegates.CommandResultDelegate GetStringDelegate { get; }
    protected abstract APIDelegates.CommandResultDelegate DoCmdDelegate { get; }

    /// <summary>
    /// Runs the native call; outputs come back in args.
    /// </summary>
    public void Invoke(Delegate method, params object[] args) {
      lock(callLock) {
        try {
          method.DynamicInvoke(args);
        } catch(TargetInvocationException e) {
          FatalError = true;
          ExceptionDispatchInfo.Throw(e.InnerException);
        }
        string message = GetVariable("errorMsg");
        if(message.Length > 0) {
          string stack = GetVariable("errorInfo");
          DoCmdDelegate("clearError", null, 0);
          throw CreateException(message, stack);
        }
      }
    }

    private string GetVariable(string name) {
      StringBuilder value = new StringBuilder(1024);
      GetStringDelegate(name, value, value.Capacity);
      return value.ToString();
    }

    private UnmException CreateException(string message, string stack) {
      Match match = errorForm.Match(message);
      if(!match.Success) {
        return UnmErrorMsgException.Parse(SourceDLL, message, stack);
      }
      string file = match.Groups["file"].Value;
      int line = int.Parse(match.Groups["line"].Value, CultureInfo.InvariantCulture);
      if(match.Groups["filename"].Success) {
        return new UnmFileErrorException(SourceDLL, message, file, line, match.Groups["filename"].Value);
      }
      return new UnmErrorException(SourceDLL, message, file, line);
    }
  }
}
