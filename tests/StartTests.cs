/*
 * Checks that first use of InsightAPI.API starts all three engines once, with the product's
 * environment variables, fixed argument lines and startup flags.
 */
using System;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Telnedex.Insight.Interop.Tests {
  public class StartTests {

    [Fact]
    public void ApiStartsEnginesOnceWithProductAndDefaults() {
      // Both reads return one object, so the engines start once.
      Assert.Same(InsightAPI.API, InsightAPI.API);
      Assert.Equal(APIStaticVars.Product, Environment.GetEnvironmentVariable("STRATAPROD"));
      Assert.Equal(APIStaticVars.Version, Environment.GetEnvironmentVariable("STRATAVER"));
      // The Insight argv line ends with the product name from APIStaticVars.
      Assert.Equal("insight -nographics -nogl -interop -applicationName " + APIStaticVars.Product,
        InteropHelper.GetInsightString("argv"));
      Assert.Equal("spdq -nographics -interop", InteropHelper.GetSpdqString("argv"));
      Assert.Equal("admin -nographics -interop", InteropHelper.GetAdminString("argv"));
      // These engine variables must read as true right after startup.
      Assert.True(InteropHelper.GetInsightBool("calledByLauncher"));
      Assert.True(InteropHelper.GetInsightBool("checkStlSize"));
      Assert.True(InteropHelper.GetInsightBool("autoSilentStlUnits"));
    }
  }
}
