/*
 * Four named kinds, Flv, Mp4, Mp3 and Xml.
 */
namespace Mode
{
  public enum DownType
  {
    /// <summary>
    /// Underlying values are 0 to 3 in declaration order.
    /// </summary>
    Flv,
    Mp4,
    Mp3,
    Xml,
  }
}
