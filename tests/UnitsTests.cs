/*
 * Tests display conversion from internal inches. The table and the unit system are static and
 * shared, so the test sets both before each check.
 */
using System;
using System.Collections.Generic;
using Telnedex.Units;
using Xunit;

namespace Telnedex.Insight.Interop.Tests {
  public class UnitsTests {

    /// <summary>
    /// Builds one table row, giving the imperial and metric unit for a value type.
    /// </summary>
    private static Dictionary<UnitSystems, Unit> Units(string imperial, string metric) {
      return new Dictionary<UnitSystems, Unit>() {
        { UnitSystems.Imperial, new Unit(imperial) }, { UnitSystems.Metric, new Unit(metric) } };
    }

    [Fact]
    public void InternalToDisplayConvertsInchesToTheClientSystem() {
      InsightUnits.InsightDisplayUnits = new DisplayUnitTable<InsightUnitTypes>() {
        { InsightUnitTypes.ProgressLengthUnits, Units("in", "mm") },
        { InsightUnitTypes.ProgressVolumeUnits, Units("in^3", "mm^3") } };
      InsightUnits.InsightUnitSystem = UnitSystems.Metric;
      InsightUnits.InternalToDisplay(2, InsightUnitTypes.ProgressLengthUnits, out double value, out string units);
      // 2 in × 25.4 gives 50.8 mm.
      Assert.Equal((50.8, "mm"), (value, units));
      InsightUnits.InternalToDisplay(1, InsightUnitTypes.ProgressVolumeUnits, out value, out units);
      // 1 in^3 is 16387.064 mm^3, compared to nine decimals.
      Assert.Equal(16387.064, value, 9);
      Assert.Equal("mm^3", units);
      InsightUnits.InsightUnitSystem = UnitSystems.Imperial;
      InsightUnits.InternalToDisplay(2, InsightUnitTypes.ProgressLengthUnits, out value, out units);
      // Under Imperial the unit is the internal one, so 2 stays 2 in.
      Assert.Equal((2.0, "in"), (value, units));

      InsightUnits.InsightUnitSystem = UnitSystems.Metric;
      // This pairs a length with a volume unit, so the conversion must throw ArgumentException.
      InsightUnits.InsightDisplayUnits[InsightUnitTypes.ProgressLengthUnits] = Units("in", "mm^3");
      Assert.Throws<ArgumentException>(() => InsightUnits.InternalToDisplay(
        2, InsightUnitTypes.ProgressLengthUnits, out value, out units));
    }
  }
}
