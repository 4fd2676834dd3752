/// <summary>
/// The results sheet of a finished race, read by OverView.Show.
/// </summary>
public class OverArgs
{
    public int star;
    public int rank;
    public int minute;
    public int second;
    /// <summary>
    /// Hundredths of a second.
    /// </summary>
    public int millisecond;
    public float flyTime;
    public int flyCoins;
    public float NosTime;
    public int NosCoins;
    public float safeTime;
    public int safeCoins;
    public int allCoins;
}
