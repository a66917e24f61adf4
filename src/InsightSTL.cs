/*
 * Sends STL rotation and envelope-check commands to Insight.
 */
using System.Globalization;
using Telnedex.Extensions;
using Telnedex.Insight.Interop;

namespace Telnedex.Insight.Interop {

  /// <summary>
  /// Class is internal to this library but returned from IInsightSTL.
  /// </summary>
  internal class InsightSTL : IInsightSTL {

    public void RotateSTL(
      RotationDirections direction,
      [FloatParameterValidatorAttribute(0, true, 360, true)] float degrees) {
      // Checks degrees against the range declared on the parameter before anything is sent.
      ValidationMgr.ValidateParam(this, "RotateSTL", "degrees", degrees);
      string cmd = RotationDirectionsExtensions.ToCmdString(direction);
      // Invariant culture keeps 90.5 as "90.5" in the command, never "90,5".
      InteropHelper.DoInsightCommand(
        string.Format("rotateSTL {0} {1}", cmd, degrees.ToString(CultureInfo.InvariantCulture)));
    }

    public string StlFitsInEnvelope() {
      return InteropHelper.DoInsightCommand("StlFitsInEnvelope");
    }
  }
}
