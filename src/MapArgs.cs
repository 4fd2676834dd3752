/// <summary>
/// One track card's data, filled by MapView from a Map.
/// </summary>
public class MapArgs
{
    public int id;
    public int sceneId;
    public int gameMode;
    public int limitCar;
    public bool locked;
    public int star;
    public int bestMin;
    public int bestSecond;
    public int bestMillisecond;
    public int lockedStarNum;
}
