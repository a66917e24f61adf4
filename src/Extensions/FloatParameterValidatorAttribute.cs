using System;

namespace Telnedex.Extensions {

  /// <summary>
  /// The range a float parameter must lie in; each end may be allowed or not. ValidationMgr checks
  /// a value against it.
  /// </summary>
  [AttributeUsage(AttributeTargets.Parameter)]
  public sealed class FloatParameterValidatorAttribute : Attribute {

    public FloatParameterValidatorAttribute(float min, bool minInclusive, float max, bool maxInclusive) {
      this.Min = min;
      this.MinInclusive = minInclusive;
      this.Max = max;
      this.MaxInclusive = maxInclusive;
    }

    public float Min { get; private set; }
    public bool MinInclusive { get; private set; }
    public float Max { get; private set; }
    public bool MaxInclusive { get; private set; }

    public bool IsValid(float value) {
      return (MinInclusive ? value >= Min : value > Min) && (MaxInclusive ? value <= Max : value < Max);
    }
  }
}
