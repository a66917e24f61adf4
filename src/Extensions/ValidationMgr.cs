using System;
using System.Reflection;

namespace Telnedex.Extensions {

  /// <summary>
  /// Checks parameter values against the validator attributes on their method's parameters.
  /// </summary>
  public static class ValidationMgr {

    /// <summary>
    /// Throws ArgumentOutOfRangeException when the value lies outside the range that the
    /// FloatParameterValidatorAttribute on obj's method parameter gives.
    /// </summary>
    public static void ValidateParam(object obj, string methodName, string paramName, float value) {
      foreach(ParameterInfo parameter in obj.GetType().GetMethod(methodName).GetParameters()) {
        if(parameter.Name != paramName) {
          continue;
        }
        FloatParameterValidatorAttribute validator =
          parameter.GetCustomAttribute<FloatParameterValidatorAttribute>();
        if(validator != null && !validator.IsValid(value)) {
          throw new ArgumentOutOfRangeException(paramName, value, string.Format(
            "Must lie in {0}{1}, {2}{3}.", validator.MinInclusive ? "[" : "(", validator.Min,
            validator.Max, validator.MaxInclusive ? "]" : ")"));
        }
      }
    }
  }
}
