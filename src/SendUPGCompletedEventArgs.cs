using System;
using System.ComponentModel;

namespace Telnedex.Insight.Interop {

  public class SendUPGCompletedEventArgs : AsyncCompletedEventArgs {

    private string cmdResult = "";
    /// <summary>
    /// This property is valid after the SendUPGCompletedEventHandler is
    /// called and the Error property is not set to a value not equal to null.
    /// The string contents are not guaranteed until the SendUPGCompletedEventHandler
    /// method returns.
    /// </summary>
    public string CmdResult {
      // RaiseExceptionIfNecessary throws here if the operation failed or was canceled, so a failed
      // result is never read as valid.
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
    public SendUPGCompletedEventArgs(string result, Exception e, bool canceled, object state)
      : base(e, canceled, state) {
      // Null is stored as given; the empty default applies only when no value is passed in.
      cmdResult = result;
    }
  }
}
