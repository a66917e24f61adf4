using System;
using System.Collections.Generic;

namespace Telnedex.Units {

  /// <summary>
  /// Converts values between units of the same kind.
  /// </summary>
  public class UnitConverter {

    // Each unit's kind and its size in that kind's base unit (mm, mm^3).
    private static readonly Dictionary<string, (string Kind, double Factor)> units =
      new Dictionary<string, (string Kind, double Factor)>() {
        { "mm", ("length", 1.0) },
        { "in", ("length", 25.4) },
        { "mm^3", ("volume", 1.0) },
        { "in^3", ("volume", 16387.064) }
      };

    public double Convert(double value, Unit from, Unit to) {
      (string Kind, double Factor) source = units[from.Name];
      (string Kind, double Factor) target = units[to.Name];
      if(source.Kind != target.Kind) {
        throw new ArgumentException(string.Format(
          "Cannot convert {0} to {1}: they measure different kinds.", from.Name, to.Name));
      }
      return value * source.Factor / target.Factor;
    }
  }
}
