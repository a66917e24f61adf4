/*
 * Declares the Admin engine's native entry points: startup, commands, and variable reads that copy
 * the reply into a buffer the caller sizes.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Telnedex.Insight.Interop {

  /// <summary>
  /// Entry points of Admin.dll, the admin engine.
  /// </summary>
  internal static class AdminInterop {
    [DllImport("Admin.dll")]
    public static extern void adminMain(int argc, string[] argv);

    [DllImport("Admin.dll")]
    public static extern void doAdminCmd(string command, StringBuilder result, int size);

    [DllImport("Admin.dll")]
    public static extern void getAdminString(string command, StringBuilder result, int size);
  }
}
