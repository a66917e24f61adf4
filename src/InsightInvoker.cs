using Telnedex.Insight;

namespace Telnedex.Insight.Interop {
  /// <summary>
  /// Specialized class for invoking delegates in Insight.dll.
  /// </summary>
  internal class InsightInvoker : UnmInvoker {

    #region Singleton stuff...
    // Singleton pattern.
    private static readonly InsightInvoker instance = new InsightInvoker();
    /// <summary>
    /// The single shared invoker for Insight.dll; every Insight call goes through it.
    /// </summary>
    public static InsightInvoker Instance { get { return instance; } }
    #endregion

    /// <summary>
    /// Names the DLL this invoker targets, and supplies the getString and doCmd entry points the
    /// base class needs.
    /// </summary>
    protected override string SourceDLL {
      get { return "Insight.dll"; }
    }
    protected override APIDelegates.CommandResultDelegate GetStringDelegate {
      get { return new APIDelegates.CommandResultDelegate(InsightInterop.getInsightString); }
    }
    protected override APIDelegates.CommandResultDelegate DoCmdDelegate {
      get { return new APIDelegates.CommandResultDelegate(InsightInterop.doInsightCmd); }
    }

    // Private constructor to support singleton instance above.
    private InsightInvoker() { }
  }
}
