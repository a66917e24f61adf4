/*
 * Tests STL rotation: an in-range turn reaches the engine, while an out-of-range angle is rejected
 * and leaves the model as it was.
 */
using System;
using Xunit;

namespace Telnedex.Insight.Interop.Tests {
  public class StlTests {

    [Fact]
    public void RotateStlTurnsThePartAndChecksItsSize() {
      IInsightSTL stl = InsightAPI.API.STL;
      // The loaded model starts out not fitting, and fits after a 90-degree turn about Z.
      Assert.Equal("false", stl.StlFitsInEnvelope());
      stl.RotateSTL(RotationDirections.Z, 90);
      Assert.Equal("true", stl.StlFitsInEnvelope());

      ArgumentOutOfRangeException e =
        Assert.Throws<ArgumentOutOfRangeException>(() => stl.RotateSTL(RotationDirections.Z, 400));
      Assert.Equal("degrees", e.ParamName);
      // The rejected 400-degree turn must leave the model's size unchanged at "4 12 2".
      Assert.Equal("4 12 2", InteropHelper.GetInsightString("stlSize"));
      // 360 lies inside the allowed range and leaves the fit unchanged.
      stl.RotateSTL(RotationDirections.X, 360);
      Assert.Equal("true", stl.StlFitsInEnvelope());

      // A further 90-degree turn about Z makes the model too large, which gives
      // UnmSTLOversizedException.
      Assert.Throws<UnmSTLOversizedException>(() => stl.RotateSTL(RotationDirections.Z, 90));
    }
  }
}
