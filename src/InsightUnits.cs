using System;
using System.Collections.Generic;
using System.Resources;
using Telnedex.Units;

namespace Telnedex.Insight.Interop {
  public static class InsightUnits {

    /// <summary>
    /// The key to this set is the InsightUnitTypes enum.  The units are
    /// given as a string because the set must be init'd statically WAY
    /// before the Units lib is loaded and a proper Unit enum can be
    /// used in the initializer.
    /// </summary>
    public static Dictionary<InsightUnitTypes, string> InternalUnits = new Dictionary<InsightUnitTypes, string>() {
      { InsightUnitTypes.ProgressLengthUnits, "in" },
      { InsightUnitTypes.ProgressVolumeUnits, "in^3" }
    };

    /// <summary>
    /// Client sets value using API.
    /// </summary>
    public static DisplayUnitTable<InsightUnitTypes> InsightDisplayUnits = null;

    /// <summary>
    /// Client sets value using API.
    /// </summary>
    public static UnitSystems InsightUnitSystem = UnitSystems.Metric;

    private static UnitConverter converter = new UnitConverter();

    /// <summary>
    /// all STL info from the Insight code base comes in as inches (cuz that's the way STLs are).
    /// we have to specify how we want it converted here, as the only way this is used is to
    /// convert between at least two measures.
    /// </summary>
    public static void InternalToDisplay(
      double value, InsightUnitTypes unitType,
      out double convValue, out string convUnits) {

      // Values are treated as inches, taken from the Imperial column. InsightDisplayUnits must be
      // set first, or this throws NullReferenceException.
      Unit internalUnit = InsightDisplayUnits[unitType][UnitSystems.Imperial];
      Unit displayUnit = InsightDisplayUnits[unitType][InsightUnitSystem];
      // For example, 2 in with a Metric display becomes 50.8 if the metric length unit is mm.
      convValue = converter.Convert(value, internalUnit, displayUnit);
      convUnits = displayUnit.Name;
    }
  }
}
