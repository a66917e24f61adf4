/*
 * The two unit systems a client can show values in; they key each row of DisplayUnitTable.
 */
namespace Telnedex.Units {
  public enum UnitSystems {
    Metric,
    Imperial
  }
}
