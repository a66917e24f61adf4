using Telnedex.Insight;

namespace Telnedex.Insight.Interop {
  /// <summary>
  /// Specialized class for invoking delegates in Admin.dll.
  /// </summary>
  internal class AdminInvoker : UnmInvoker {

    #region Singleton stuff...
    // Singleton pattern.
    private static readonly AdminInvoker instance = new AdminInvoker();
    /// <summary>
    /// The single shared invoker for Admin.dll.
    /// </summary>
    public static AdminInvoker Instance { get { return instance; } }
    #endregion

    /// <summary>
    /// Names the DLL, and supplies the Admin getString and doCmd entry points the base class needs.
    /// </summary>
    protected override string SourceDLL {
      get { return "Admin.dll"; }
    }
    protected override APIDelegates.CommandResultDelegate GetStringDelegate {
      get { return new APIDelegates.CommandResultDelegate(AdminInterop.getAdminString); }
    }
    protected override APIDelegates.CommandResultDelegate DoCmdDelegate {
      get { return new APIDelegates.CommandResultDelegate(AdminInterop.doAdminCmd); }
    }

    // Private constructor to support singleton instance above.
    private AdminInvoker() { }
  }
}
