namespace Telnedex.Insight.Interop {

  /// <summary>
  /// The product and version the engines are started for, also put in the STRATAPROD and
  /// STRATAVER environment variables.
  /// </summary>
  internal static class APIStaticVars {
    public const string Product = "Insight";
    public const string Version = "1.0";
  }
}
