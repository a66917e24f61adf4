using System.Globalization;
using Telnedex.Insight.GlobalResources;

namespace Telnedex.Insight.Interop {

  /// <summary>
  /// A progress message from an engine: when it names a resource, DecodedString is that
  /// resource's text in the culture given; otherwise it is the message as it came.
  /// </summary>
  internal class ProgressString {

    public ProgressString(string message, CultureInfo culture) {
      DecodedString = Resource.ResourceManager.GetString(message, culture) ?? message;
    }

    public string DecodedString { get; private set; }
  }
}
