namespace Telnedex.Insight.Interop {

  /// <summary>
  /// The native engine a command goes to.
  /// </summary>
  internal enum WhichUnmanagedDLL {
    Insight,
    Spdq,
    Admin
  }
}
