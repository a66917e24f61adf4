using System;

namespace Telnedex.Extensions {

  /// <summary>
  /// Maps a text to the enum value of that name.
  /// </summary>
  public static class EnumMapper<T> where T : struct, Enum {

    /// <summary>
    /// The value whose name is the text in any letter case; default(T) when no value has that name.
    /// </summary>
    public static T FromString(string text) {
      foreach(T value in Enum.GetValues<T>()) {
        if(string.Equals(value.ToString(), text, StringComparison.OrdinalIgnoreCase)) {
          return value;
        }
      }
      return default(T);
    }
  }
}
