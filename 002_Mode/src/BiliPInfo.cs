namespace Mode
{
  /// <summary>
  /// One part of a video: its names, part number, ids and the kind of file it is saved as.
  /// </summary>
  public class BiliPInfo
  {
    public string Name { get; set; }
    public string PName { get; set; }
    public double P { get; set; }
    public int Av { get; set; }
    public int Cid { get; set; }
    public DownType Type { get; set; }
  }
}
