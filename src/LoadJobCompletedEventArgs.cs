using System;
using System.ComponentModel;

namespace Telnedex.Insight.Interop {

  public class LoadJobCompletedEventArgs : AsyncCompletedEventArgs {

    private string cmdResult = "";
    /// <summary>
    /// This property is valid after the LoadJobCompletedEventHandler is
    /// called and the Error property is not set to a value not equal to null.
    /// The string contents are not guaranteed until the LoadJobCompletedEventHandler
    /// method returns.
    /// </summary>
    public string CmdResult {
      // Reading the result rethrows a stored error, or throws if the operation was canceled.
      get {
        RaiseExceptionIfNecessary();
        return this.cmdResult;
      }
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="result"></param>
    /// <param name="e"></param>
    /// <param name="canceled"></param>
    /// <param name="state"></param>
    public LoadJobCompletedEventArgs(string result, Exception e, bool canceled, object state)
      : base(e, canceled, state) {
      // The command's text reply; it is only readable through CmdResult, which checks for errors
      // first.
      cmdResult = result;
    }
  }
}
