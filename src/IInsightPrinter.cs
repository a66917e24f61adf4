/*
 * Public face of the printer part, reached as IInsightAPI.Printer; no members.
 */
namespace Telnedex.Insight.Interop {
  public interface IInsightPrinter {
  }
}
