/*
 * Public face of the job part, reached as IInsightAPI.Job; it declares no members.
 */
namespace Telnedex.Insight.Interop {
  public interface IInsightJob {
  }
}
