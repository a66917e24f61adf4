using System.Globalization;

namespace Telnedex.Insight.Interop {

  /// <summary>
  /// The library's entry point, got from InsightAPI.API: the parts that talk to the engines.
  /// </summary>
  public interface IInsightAPI {
    IInsightVars Vars { get; }
    IInsightSTL STL { get; }
    IInsightCMB CMB { get; }
    IInsightJob Job { get; }
    IInsightPrinter Printer { get; }
    CultureInfo UICulture { get; set; }
  }
}
