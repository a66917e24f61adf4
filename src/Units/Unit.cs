namespace Telnedex.Units {

  /// <summary>
  /// A unit of measure by its name, such as "in", "mm", "in^3" or "mm^3".
  /// </summary>
  public class Unit {

    public Unit(string name) {
      this.Name = name;
    }

    public string Name { get; private set; }
  }
}
