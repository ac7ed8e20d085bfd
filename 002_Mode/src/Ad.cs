namespace Mode
{
  /// <summary>
  /// An entry of PublicVar.ADList.
  /// </summary>
  public class Ad
  {
  }
}
