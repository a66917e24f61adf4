using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using Telnedex.Insight.Interop;

namespace Telnedex.Insight.Interop {

  internal static class SpdqProgress {

    // Client responds to this event to receive progress values.
    public static event EventHandler<InsightProgressChangedEventArgs> SpdqProgressChanged;

    /// <summary>
    /// This is the UI culture that translated progress messages
    /// are filtered to before they are provided to the client.
    /// </summary>
    /// <remarks>
    /// The static constructor sets it to the current thread's UI culture.
    /// </remarks>
    public static CultureInfo UICulture { get; set; }

    /// <summary>
    /// The delegates are kept in static fields so the GC does not collect them while native code
    /// still holds their callbacks.
    /// </summary>
    static SpdqProgress() {
      progDelegate = new SpdqInterop.SpdqInteropProgressHandler(SpdqProgressCallback);
      SpdqInterop.SetSpdqProgressCallback(progDelegate);
      interruptDelegate = new SpdqInterop.SpdqInteropInterruptHandler(SpdqInterruptCallback);
      SpdqInterop.SetSpdqInterruptedCallback(interruptDelegate);
      // The default UI culture is taken from whichever thread first touches this class.
      UICulture = Thread.CurrentThread.CurrentUICulture;
    }

    // Requests that a pending Spdq operation be interrupted.
    public static void SetInterrupt() {
      // The flag holds until the next Spdq operation starts, which clears it.
      interrupt = true;
    }

    // Called as each Spdq operation starts, so an earlier interrupt does not stop it.
    internal static void ClearInterrupt() {
      interrupt = false;
    }

    /// <summary>
    /// This trivial call is designed to force C#'s static initialization for
    /// this class.  It's known by the compiler that the class
    /// state should get inited before a static call is made or a static
    /// member is accessed, and this call causes that to be done, so the
    /// callbacks are registered with the DLL.
    /// </summary>
    internal static void ForceInit() { }

    // State signals...
    private static bool interrupt = false;
    private static SpdqInterop.SpdqInteropProgressHandler progDelegate;
    private static SpdqInterop.SpdqInteropInterruptHandler interruptDelegate;

    /// <summary>
    /// Invoked from native code during an operation. It must return normally so the DLL keeps
    /// control and can clean up.
    /// </summary>
    private static void SpdqProgressCallback(int percentage, string message) {
      Trace.WriteLine(String.Format(
        "=> SpdqProgress.SpdqProgressCallback, pct={0}, msg={1}", percentage, message));

      // Decode message so it's "local" and fires events as [the specified] localized message
      ProgressString dpm = new ProgressString(message, UICulture);

      // Don't break function so the DLL is not blocked and can cleanup.
      // The Interop layer checks the interrupt flag above,
      // so the client is not aware of any exception.
      OnSpdqProgressChanged(
        new InsightProgressChangedEventArgs(percentage, dpm.DecodedString, JobOperations.Spdq, null));
    }

    /// <summary>
    /// The engine polls this; returning true asks it to stop.
    /// </summary>
    private static bool SpdqInterruptCallback() {
      if(interrupt) {
        Trace.WriteLine("** In SpdqInterruptCallback, telling Spdq to stop what it's doing **");
      }
      return interrupt;
    }

    private static void OnSpdqProgressChanged(InsightProgressChangedEventArgs e) {
      // With no subscribers, progress is dropped. The sender is null because the class is static.
      if(SpdqProgressChanged != null) {
        SpdqProgressChanged(null, e);
      }
    }
  }
}
