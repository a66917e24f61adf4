/*
 * Declares the pack engine's entry points, together with the callbacks it uses to report progress
 * and ask whether to stop.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Telnedex.Insight.Interop {

  /// <summary>
  /// Entry points of Spdqdll.dll, the pack engine, and its progress and interrupt callbacks.
  /// </summary>
  internal static class SpdqInterop {
    /// <summary>
    /// Receives a percentage and a message from the engine while an operation runs.
    /// </summary>
    public delegate void SpdqInteropProgressHandler(int percentage, string message);
    /// <summary>
    /// The engine asks this handler whether to stop; in the tests, a requested interrupt makes
    /// AddCmb fail with "AddCmb interrupted".
    /// </summary>
    public delegate bool SpdqInteropInterruptHandler();

    [DllImport("Spdqdll.dll")]
    public static extern void spdqMain(int argc, string[] argv);

    [DllImport("Spdqdll.dll")]
    public static extern void spdqExit();

    [DllImport("Spdqdll.dll")]
    public static extern void doSpdqCmd(string command, StringBuilder result, int size);

    [DllImport("Spdqdll.dll")]
    public static extern void getSpdqString(string command, StringBuilder result, int size);

    /// <summary>
    /// The caller must keep the delegate referenced while native code may call it, or the garbage
    /// collector can free it.
    /// </summary>
    [DllImport("Spdqdll.dll")]
    public static extern void SetSpdqProgressCallback(SpdqInteropProgressHandler handler);

    [DllImport("Spdqdll.dll")]
    public static extern void SetSpdqInterruptedCallback(SpdqInteropInterruptHandler handler);
  }
}
