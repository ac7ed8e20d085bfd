namespace Mode
{
  /// <summary>
  /// The signed-in user, created empty in PublicVar.
  /// </summary>
  public class BiliUserInfo
  {
  }
}
