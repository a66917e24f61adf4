using System;
using System.ComponentModel;

namespace Telnedex.Insight.Interop {

  public class SendCMBCompletedEventArgs : AsyncCompletedEventArgs {

    private string cmdResult = "";
    /// <summary>
    /// This property is valid after the SendCMBCompletedEventHandler is
    /// called and the Error property is not set to a value not equal to null.
    /// The string contents are not guaranteed until the SendCMBCompletedEventHandler
    /// method returns.
    /// </summary>
    public string CmdResult {
      // Throws the stored error, or throws if canceled, before returning.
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
    public SendCMBCompletedEventArgs(string result, Exception e, bool canceled, object state)
      : base(e, canceled, state) {
      // The completed command's text reply.
      cmdResult = result;
    }
  }
}
