using Telnedex.Insight.GlobalResources;

namespace Telnedex.Insight.Interop {
  /// <summary>
  /// This is the name of the exception that can result when 
  /// an InteropException is thrown where Message is the reason
  /// the cause of the exception, Command is the command that was sent,
  /// and CmdResult is the unexpected value it returned.
  /// </summary>
  public class InteropBadResultException : InteropException {

    internal InteropBadResultException(string message, string command, string cmdResult)
      : base(message) {
      this.Command = command;
      this.CmdResult = cmdResult;
    }

    public string Command { get; set; }
    public string CmdResult { get; set; }

    public static InteropBadResultException Create(string command, string cmdResult) {
      // Gives messages like "<bad result text> [cmd], <result text>=[reply]". Brackets make an
      // empty reply visible.
      string message = string.Format("{0} [{1}], {2}=[{3}]",
        Resource.Exception_InteropBadResult, command,
        Resource.Exception_Result, cmdResult);
      return new InteropBadResultException(message, command, cmdResult);
    }

    public static void CheckResult(string command, string cmdResult, string expectedResult) {
      // This is an exact, case-sensitive string comparison.
      if(cmdResult != expectedResult) {
        throw Create(command, cmdResult);
      }
    }
  }
}
