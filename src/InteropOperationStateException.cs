using System;

namespace Telnedex.Insight.Interop {

  /// <summary>
  /// This is the name of the exception that can result when 
  /// an InteropException is thrown where Message is the reason
  /// the cause of the exception, and the detail properties
  /// explain one or more conditions that help understand the cause.
  /// </summary>
  public class InteropOperationStateException : InteropException {

    internal InteropOperationStateException(string message
      , string operation, string expectedStateSet, string currentState)
      : base(message) {
      this.ExpectedStateSet = expectedStateSet;
      this.CurrentState = currentState;
      this.Operation = operation;
    }

    public string ExpectedStateSet { get; set; }
    public string CurrentState { get; set; }
    public string Operation { get; set; }

    public static InteropOperationStateException Create(string operation, string expectedStateSet, string currentState) {
      // The resource format string takes operation, expected states and current state in that
      // order, as {0}, {1} and {2}.
      string message = String.Format(
        Telnedex.Insight.GlobalResources.Resource.Exception_InvalidOperationState,
        operation, expectedStateSet, currentState);
      return new InteropOperationStateException(message, operation, expectedStateSet, currentState);
    }
  }
}
