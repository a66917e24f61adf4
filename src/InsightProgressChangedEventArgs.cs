using System.ComponentModel;

namespace Telnedex.Insight.Interop {

  /// <summary>
  /// Progress of an engine operation, with its decoded message and the operation it belongs to.
  /// </summary>
  public class InsightProgressChangedEventArgs : ProgressChangedEventArgs {

    public InsightProgressChangedEventArgs(int progressPercentage, string message
      , JobOperations operation, object userState)
      : base(progressPercentage, userState) {
      this.Message = message;
      this.Operation = operation;
    }

    public string Message { get; private set; }
    public JobOperations Operation { get; private set; }
  }
}
