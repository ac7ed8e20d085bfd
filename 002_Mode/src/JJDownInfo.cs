namespace Mode
{
  /// <summary>
  /// A download task; tasks are told apart by the JSON of their Pinfo.
  /// </summary>
  public class JJDownInfo
  {
    public BiliPInfo Pinfo { get; set; }
  }
}
