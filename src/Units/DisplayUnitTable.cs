using System.Collections.Generic;

namespace Telnedex.Units {

  /// <summary>
  /// The units a client shows values in: table[type][system] is the unit of that type of value in
  /// that unit system.
  /// </summary>
  public class DisplayUnitTable<T> : Dictionary<T, Dictionary<UnitSystems, Unit>> {
  }
}
