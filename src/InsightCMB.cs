/*
 * Wraps the native CMB calls of the two engines. AddCmb sends a text command to Spdq, while
 * GetCmbInfo calls Insight's getCmbInfo through a positional object array. It reads boxed outputs
 * back by index, copies native string and array memory into managed values, rebuilds per-contour
 * point arrays from one flat float buffer and frees the native memory.
 */
using System;
using System.Globalization;
using System.Text;
using Telnedex.Extensions;
using Telnedex.Insight.Interop;
using System.Runtime.InteropServices;

namespace Telnedex.Insight.Interop {

  /// <summary>
  /// Class is internal to this library but returned from IInsightCMB.
  /// </summary>
  internal class InsightCMB : IInsightCMB {

    public void AddCmb(string CMBPath, uint id) {
      // Braces keep the id and the path each a single word even if the path has spaces;
      // backslashes become forward slashes before sending.
      InteropHelper.DoSpdqCommand(
        String.Format("AddCmb {{{0}}} {{{1}}}",
          id.ToString(CultureInfo.InvariantCulture),
          CMBPath.Replace(@"\", "/")));
    }

    public void GetCmbInfo(
      /* Input */
      string CMBPath,
      /* Output */
      out string packString // packed CMB data as a char string.
      , out string comment, out PrinterTypes machineType
      , out string partMaterial, out string partTip, out string supportMaterial
      , out string supportTip, out string buildVersion, out string buildMode, out string partBuildStyle
      , out string guid, out double sliceHeight, out int majorVersion, out int minorVersion
      , out int confidential, out double timeEstimate
      , out double partVolume, out double supportVolume
      , out int towerType
      , out double[,] boundingBox
      , out int numContour, out int[] contourCounts
      , out int numPts, out float[][,] contourPts
      , out int numLayers
      , out string color
      , out double xShrink
      , out double yShrink
      , out double zShrink
      , out double xShift
      , out double yShift
      , out double zShift
      , out string partTipLabel
      , out string supportTipLabel
      , out int errCode) {

      IntPtr ptrPackStr = IntPtr.Zero;
      StringBuilder stbComment = new StringBuilder(500);
      StringBuilder stbMachineType = new StringBuilder(100);
      StringBuilder stbPartMaterial = new StringBuilder(100);
      StringBuilder stbPartTip = new StringBuilder(100);
      StringBuilder stbPartTipLabel = new StringBuilder(100);
      StringBuilder stbSupportMaterial = new StringBuilder(100);
      StringBuilder stbSupportTip = new StringBuilder(100);
      StringBuilder stbSupportTipLabel = new StringBuilder(100);
      StringBuilder stbBuildVersion = new StringBuilder(100);
      StringBuilder stbBuildMode = new StringBuilder(100);
      StringBuilder stbPartBuildStyle = new StringBuilder(100);
      StringBuilder stbGuid = new StringBuilder(100);
      StringBuilder stbColor = new StringBuilder(100);

      // Initialization
      sliceHeight = 0.0;
      // Every out value is assigned up front because several are placed into args below, and C#
      // requires definite assignment before they are read; the shrink factors default to 1 and the
      // shifts to 0.
      majorVersion = 0;
      minorVersion = 0;
      timeEstimate = 0.0;
      partVolume = 0.0;
      supportVolume = 0.0;
      numContour = 0;
      numPts = 0;
      numLayers = 0;
      xShrink = 1.0;
      yShrink = 1.0;
      zShrink = 1.0;
      xShift = 0.0;
      yShift = 0.0;
      zShift = 0.0;
      errCode = 0;
      towerType = 0;
      confidential = 0;

      IntPtr ptrContourCounts = IntPtr.Zero;
      IntPtr ptrContourPts = IntPtr.Zero;
      // Passed by reference inside args and never read back, so getCmbInfo must fill this same 2
      // by 3 array.
      boundingBox = new double[2, 3];

      // Slot positions follow the native call's parameter order: index 0 is the path, and the
      // numbered comments give indices 1 to 35. Slots left null are outputs the call must fill,
      // since each one read below is unboxed by a cast.
      object[] args = new object[] { 
        CMBPath
        , ptrPackStr, stbComment, stbMachineType, stbPartMaterial, stbPartTip, stbSupportMaterial, stbSupportTip // 1-7
        , stbBuildVersion, stbBuildMode, stbPartBuildStyle, stbGuid // 8-11
        , null, null, null, confidential // 12-15
        , null // 16
        , null, null // 17-18
        , towerType // 19
        , boundingBox // 20
        , null, null // 21-22
        , null, null // 23-24
        , null // 25
        , stbColor // 26
        , xShrink, yShrink, zShrink, xShift, yShift, zShift // 27-32
        , stbPartTipLabel, stbSupportTipLabel // 33-34
        , null // 35
      };
      InsightInvoker.Instance.Invoke(
        (APIDelegates.GetCmbInfoDelegate)InsightInterop.getCmbInfo, args);

      // Get results
      ptrPackStr = (IntPtr)args[1];
      sliceHeight = (double)args[12];
      majorVersion = (int)args[13];
      minorVersion = (int)args[14];
      confidential = (int)args[15];
      timeEstimate = (double)args[16];
      partVolume = (double)args[17];
      supportVolume = (double)args[18];
      towerType = (int)args[19];
      numContour = (int)args[21];
      ptrContourCounts = (IntPtr)args[22];
      numPts = (int)args[23];
      ptrContourPts = (IntPtr)args[24];
      numLayers = (int)args[25];
      xShrink = (double)args[27];
      yShrink = (double)args[28];
      zShrink = (double)args[29];
      xShift = (double)args[30];
      yShift = (double)args[31];
      zShift = (double)args[32];
      errCode = (int)args[35];

      // Contour layer outlines
      contourCounts = new int[numContour];
      // The counts say how many points each contour has; their sum must not exceed numPts or the
      // unpack loop runs past flatPts.
      Marshal.Copy(ptrContourCounts, contourCounts, 0, numContour);
      contourPts = new float[numContour][,];
      for(int k = 0; k < numContour; k++) {
        contourPts[k] = new float[contourCounts[k], 2];
      }
      // Points arrive as one flat buffer of x,y pairs, hence numPts * 2 floats.
      float[] flatPts = new float[numPts * 2];
      Marshal.Copy(ptrContourPts, flatPts, 0, numPts * 2);

      // Unpack a single vector of floats back to float[][,]
      int ii = 0;
      // Example: counts {3, 2} with numPts 5 give 10 floats; contour 0 takes floats 0 to 5 as
      // three rows, contour 1 takes floats 6 to 9, and ii ends at 10.
      for(int k = 0; k < numContour; k++) {
        for(int j = 0; j < contourCounts[k]; j++) {
          contourPts[k][j, 0] = flatPts[ii];
          contourPts[k][j, 1] = flatPts[ii + 1];
          ii = ii + 2;
        }
      }

      // Assign output
      packString = Marshal.PtrToStringBSTR(ptrPackStr);
      comment = stbComment.ToString();
      // The machine type text is mapped to a PrinterTypes value rather than returned as a string.
      machineType = EnumMapper<PrinterTypes>.FromString(stbMachineType.ToString());
      partMaterial = stbPartMaterial.ToString();
      partTip = stbPartTip.ToString();
      supportMaterial = stbSupportMaterial.ToString();
      supportTip = stbSupportTip.ToString();
      buildVersion = stbBuildVersion.ToString();
      buildMode = stbBuildMode.ToString();
      partBuildStyle = stbPartBuildStyle.ToString();
      guid = stbGuid.ToString();
      color = stbColor.ToString();
      partTipLabel = stbPartTipLabel.ToString();
      supportTipLabel = stbSupportTipLabel.ToString();

      // Free pointers
      Marshal.FreeBSTR(ptrPackStr);
      // The array buffers are released through the COM task allocator, so they must come from it;
      // this happens only after both were copied into contourCounts and flatPts.
      Marshal.FreeCoTaskMem(ptrContourCounts);
      Marshal.FreeCoTaskMem(ptrContourPts);
    }
  }
}
