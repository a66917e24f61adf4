using Telnedex.Insight;

namespace Telnedex.Insight.Interop {
  /// <summary>
  /// Specialized class for invoking delegates in Spdqdll.dll.
  /// </summary>
  internal class SpdqInvoker : UnmInvoker {

    #region Singleton stuff...
    // Singleton pattern.
    private static readonly SpdqInvoker instance = new SpdqInvoker();
    /// <summary>
    /// The single shared invoker for Spdqdll.dll.
    /// </summary>
    public static SpdqInvoker Instance { get { return instance; } }
    #endregion

    /// <summary>
    /// Names the DLL, and supplies the Spdq getString and doCmd entry points the base class needs.
    /// </summary>
    protected override string SourceDLL {
      get { return "Spdqdll.dll"; }
    }
    protected override APIDelegates.CommandResultDelegate GetStringDelegate {
      get { return new APIDelegates.CommandResultDelegate(SpdqInterop.getSpdqString); }
    }
    protected override APIDelegates.CommandResultDelegate DoCmdDelegate {
      get { return new APIDelegates.CommandResultDelegate(SpdqInterop.doSpdqCmd); }
    }

    // Private constructor to support singleton instance above.
    private SpdqInvoker() { }
  }
}
