/*
 * Declares the Insight engine's native entry points: start and exit, command and variable calls
 * that fill a caller-sized StringBuilder, and getCmbInfo, which reads a build file.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Telnedex.Insight.Interop {

  /// <summary>
  /// Entry points of Insight.dll. Call them through InsightInvoker, which turns engine errors into
  /// exceptions.
  /// </summary>
  internal static class InsightInterop {
    [DllImport("Insight.dll")]
    public static extern void insightMain(int argc, string[] argv);

    /// <summary>
    /// Shuts the Insight engine down.
    /// </summary>
    [DllImport("Insight.dll")]
    public static extern void insightExit();

    /// <summary>
    /// Runs a command; the reply goes into result, and errors are left in the engine's errorMsg
    /// variable.
    /// </summary>
    [DllImport("Insight.dll")]
    public static extern void doInsightCmd(string command, StringBuilder result, int size);

    [DllImport("Insight.dll")]
    public static extern void getInsightString(string command, StringBuilder result, int size);

    /// <summary>
    /// The string outputs are StringBuilders that the caller must size beforehand. With [In, Out],
    /// the native side writes into the managed boundingBox array that the caller allocates.
    /// packString, contourCounts and contourPts come back as raw native pointers, which the caller
    /// must read into managed arrays.
    /// </summary>
    [DllImport("Insight.dll")]
    public static extern void getCmbInfo(string CMBPath, out IntPtr packString
      , StringBuilder comment, StringBuilder machineType, StringBuilder partMaterial
      , StringBuilder partTip, StringBuilder supportMaterial, StringBuilder supportTip
      , StringBuilder buildVersion, StringBuilder buildMode, StringBuilder partBuildStyle
      , StringBuilder guid, out double sliceHeight, out int majorVersion, out int minorVersion
      , ref int confidential, out double timeEstimate, out double partVolume
      , out double supportVolume, ref int towerType, [In, Out] double[,] boundingBox
      , out int numContour, out IntPtr contourCounts, out int numPts, out IntPtr contourPts
      , out int numLayers, StringBuilder color
      , ref double xShrink, ref double yShrink, ref double zShrink
      , ref double xShift, ref double yShift, ref double zShift
      , StringBuilder partTipLabel, StringBuilder supportTipLabel, out int errCode);
  }
}
