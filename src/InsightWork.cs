using System.ComponentModel;
using Telnedex.Insight.Interop;

namespace Telnedex.Insight.Interop {

  /// <summary>
  /// This class records state related to an Insight-related async
  /// operation, and is a parameter to BackgroundWorker.
  /// It's used to communicate command and result information
  /// between "Async" functions in Scripting.cs, and the background thread.
  /// </summary>
  internal class InsightWork {

    /// <summary>
    /// The string sent to Insight when the background thread is run.
    /// It should be set before calling RunWorkerAsync.
    /// </summary>
    public string Command { get; set; }

    /// <summary>
    /// The string result of the Insight runtime parsing Command.
    /// It will be set some time after Command was issued.
    /// </summary>
    public string CmdResult { get; set; }

    /// <summary>
    /// The type of unmanged DLL we're interested in.
    /// </summary>
    public WhichUnmanagedDLL UnmanagedDLL { get; set; }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="command"></param>
    /// <param name="unmanagedDLL"></param>
    public InsightWork(string command, WhichUnmanagedDLL unmanagedDLL) {
      // CmdResult starts out null and is filled in by the background thread.
      this.Command = command;
      this.UnmanagedDLL = unmanagedDLL;
    }
  }
}
