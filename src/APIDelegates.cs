using System;
using System.Text;

namespace Telnedex.Insight.Interop {

  /// <summary>
  /// Delegate types of the engines' entry points, as handed to UnmInvoker.Invoke.
  /// </summary>
  internal static class APIDelegates {
    public delegate void MainDelegate(int argc, string[] argv);

    /// <summary>
    /// Runs a command or reads a variable; the reply is copied into result, at most size-1 chars.
    /// </summary>
    public delegate void CommandResultDelegate(string command, StringBuilder result, int size);

    public delegate void GetCmbInfoDelegate(string CMBPath, out IntPtr packString
      , StringBuilder comment, StringBuilder machineType, StringBuilder partMaterial
      , StringBuilder partTip, StringBuilder supportMaterial, StringBuilder supportTip
      , StringBuilder buildVersion, StringBuilder buildMode, StringBuilder partBuildStyle
      , StringBuilder guid, out double sliceHeight, out int majorVersion, out int minorVersion
      , ref int confidential, out double timeEstimate, out double partVolume
      , out double supportVolume, ref int towerType, double[,] boundingBox
      , out int numContour, out IntPtr contourCounts, out int numPts, out IntPtr contourPts
      , out int numLayers, StringBuilder color
      , ref double xShrink, ref double yShrink, ref double zShrink
      , ref double xShift, ref double yShift, ref double zShift
      , StringBuilder partTipLabel, StringBuilder supportTipLabel, out int errCode);
  }
}
