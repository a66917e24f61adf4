/*
 * Public face of the variables part, reached as IInsightAPI.Vars; no members.
 */
namespace Telnedex.Insight.Interop {
  public interface IInsightVars {
  }
}
