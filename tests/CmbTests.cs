/*
 * Tests AddCmb and GetCmbInfo against the sample build file. AddCmb is checked for progress
 * reports, the pack listing, and interruption. GetCmbInfo is checked field by field. Both tests
 * share the engines started once by InsightAPI.API.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Telnedex.Extensions;
using Xunit;

namespace Telnedex.Insight.Interop.Tests {
  public class CmbTests {

    /// <summary>
    /// Climbs four directories up from the test output folder to reach the sample file, so the path
    /// depends on the build layout.
    /// </summary>
    private static readonly string samplePath =
      Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../stubs/sample.cmb"));

    [Fact]
    public void AddCmbReportsProgressAndStopsOnlyTheInterruptedOperation() {
      IInsightCMB cmb = InsightAPI.API.CMB;
      // A relative path checks that AddCmb accepts paths relative to the current directory.
      string relativePath = Path.GetRelativePath(Environment.CurrentDirectory, samplePath);
      List<InsightProgressChangedEventArgs> reports = new List<InsightProgressChangedEventArgs>();
      EventHandler<InsightProgressChangedEventArgs> handler = (sender, e) => reports.Add(e);
      // This handler requests an interrupt on each progress report, so the operation stops at its
      // first report.
      EventHandler<InsightProgressChangedEventArgs> cancel = (sender, e) => SpdqProgress.SetInterrupt();
      SpdqProgress.SpdqProgressChanged += handler;
      try {
        // The path is passed with backslashes, but the assertion after it expects the cmbs list to
        // show the forward-slash relative path.
        cmb.AddCmb(relativePath.Replace('/', '\\'), 7);
        Assert.Contains("7 " + relativePath, InteropHelper.GetSpdqString("cmbs").Split('\n'));
        // The last report must reach 100 percent, and every report must belong to the Spdq
        // operation.
        Assert.Equal(100, reports[reports.Count - 1].ProgressPercentage);
        Assert.All(reports, e => Assert.Equal(JobOperations.Spdq, e.Operation));
        Assert.Contains(relativePath, reports[0].Message);

        SpdqProgress.SpdqProgressChanged += cancel;
        // With cancel attached, AddCmb must fail with an interrupt error rather than add the file.
        UnmErrorMsgException error = Assert.Throws<UnmErrorMsgException>(() => cmb.AddCmb(samplePath, 8));
        Assert.Equal("AddCmb interrupted", error.Message);
        SpdqProgress.SpdqProgressChanged -= cancel;

        // Once cancel is removed, a new AddCmb must succeed, which shows the interrupt only
        // stopped the earlier operation.
        cmb.AddCmb(samplePath, 9);
        Assert.Contains("9 " + samplePath, InteropHelper.GetSpdqString("cmbs").Split('\n'));
      } finally {
        // Both handlers are removed even when an assertion fails, so later tests get no stray
        // reports; removing cancel a second time changes nothing.
        SpdqProgress.SpdqProgressChanged -= handler;
        SpdqProgress.SpdqProgressChanged -= cancel;
      }
    }

    [Fact]
    public void GetCmbInfoReadsTheSampleFile() {
      InsightAPI.API.CMB.GetCmbInfo(samplePath, out string packString, out string comment
        , out PrinterTypes machineType, out string partMaterial, out string partTip
        , out string supportMaterial, out string supportTip, out string buildVersion
        , out string buildMode, out string partBuildStyle, out string guid, out double sliceHeight
        , out int majorVersion, out int minorVersion, out int confidential, out double timeEstimate
        , out double partVolume, out double supportVolume, out int towerType
        , out double[,] boundingBox, out int numContour, out int[] contourCounts, out int numPts
        , out float[][,] contourPts, out int numLayers, out string color, out double xShrink
        , out double yShrink, out double zShrink, out double xShift, out double yShift
        , out double zShift, out string partTipLabel, out string supportTipLabel, out int errCode);

      // packString must be the file's whole text.
      Assert.Equal(File.ReadAllText(samplePath), packString);
      Assert.Equal(new[] { "Two-layer bracket for the stand-in engines", "ABS", "T12", "SR30", "T12SR"
        , "9.1", "normal", "solid", "4f9c2d1e-7a3b-4c5d-8e6f-0123456789ab", "ivory", "T12 tip"
        , "T12SR tip" }, new[] { comment, partMaterial, partTip, supportMaterial, supportTip
        , buildVersion, buildMode, partBuildStyle, guid, color, partTipLabel, supportTipLabel });
      Assert.Equal(PrinterTypes.Production, machineType);
      // A name that matches no PrinterTypes member maps to default(T), which is Unknown.
      Assert.Equal(PrinterTypes.Unknown, EnumMapper<PrinterTypes>.FromString("lathe"));
      // numPts is 11 because the three contours have 4 + 3 + 4 points; numLayers is 2.
      Assert.Equal(new[] { 3, 2, 1, 2, 3, 11, 2, 0 }
        , new[] { majorVersion, minorVersion, confidential, towerType, numContour, numPts, numLayers, errCode });
      // Floating values are compared within 1e-9 rather than exactly.
      Assert.Equal(new[] { 0.01, 1.5, 0.045, 0.25, 1.002, 1.002, 1.001, 0.5, 0.25, 0 }
        , new[] { sliceHeight, timeEstimate, partVolume, supportVolume, xShrink, yShrink, zShrink
        , xShift, yShift, zShift }, new ToleranceComparer());
      Assert.Equal(new[] { 4, 3, 4 }, contourCounts);
      // Each contour array has one row per point, holding x and y.
      Assert.Equal(new float[,] { { 0, 0 }, { 2, 0 }, { 2, 1 }, { 0, 1 } }, contourPts[0]);
      Assert.Equal(new float[,] { { 3, 0 }, { 4, 0 }, { 4, 1 } }, contourPts[1]);
      Assert.Equal(new float[,] { { 0, 0 }, { 2, 0 }, { 2, 1 }, { 0, 1 } }, contourPts[2]);
      Assert.Equal(new double[,] { { 0, 0, 0.01 }, { 4, 1, 0.02 } }, boundingBox);
    }

    private class ToleranceComparer : IEqualityComparer<double> {
      public bool Equals(double x, double y) { return Math.Abs(x - y) < 1e-9; }
      /// <summary>
      /// Every value gets the same hash, so Equals alone decides whether two values match.
      /// </summary>
      public int GetHashCode(double value) { return 0; }
    }
  }
}
