using UnityEngine;

/// <summary>
/// 车辆: fixed data from GameData, with the lock, the four upgrade levels and the colour kept in
/// PlayerPrefs. Stats grow by a fixed step each level; level 4 is the top.
/// </summary>
public class Car
{
    public int id;
    public string name;
    public int price;
    /// <summary>
    /// true: priced in coins, false: in diamonds. Upgrades use the same currency.
    /// </summary>
    public bool CoinsOrDia;
    public CarLevel carLevel;

    int speed, brake, fuel, acc;

    public Car(int id, string name, int price, bool coinsOrDia, CarLevel carLevel, int speed, int brake, int fuel, int acc)
    {
        this.id = id;
        this.name = name;
        this.price = price;
        CoinsOrDia = coinsOrDia;
        this.carLevel = carLevel;
        this.speed = speed;
        this.brake = brake;
        this.fuel = fuel;
        this.acc = acc;
    }

    /// <summary>
    /// Only the first car is owned at the start.
    /// </summary>
    public bool Locked
    {
        get { return PlayerPrefs.GetInt("CarLocked" + id, id == 0 ? 0 : 1) == 1; }
        set { PlayerPrefs.SetInt("CarLocked" + id, value ? 1 : 0); }
    }

    /// <summary>
    /// 车漆, kept under "STR_COLOR" + id, where CarsView writes the paint that was paid for.
    /// </summary>
    public Color color
    {
        get { return PreviewLabs.PlayerPrefs.GetColor("STR_COLOR" + id, Color.white); }
        set { PreviewLabs.PlayerPrefs.SetColor("STR_COLOR" + id, value); }
    }

    public int SpeedLevel { get { return Level("SpeedLevel"); } set { SetLevel("SpeedLevel", value); } }
    public int BrakeLevel { get { return Level("BrakeLevel"); } set { SetLevel("BrakeLevel", value); } }
    public int FuelLevel { get { return Level("FuelLevel"); } set { SetLevel("FuelLevel", value); } }
    public int AccLevel { get { return Level("AccLevel"); } set { SetLevel("AccLevel", value); } }

    public int CurrentMaxSpeed { get { return speed + SpeedLevel * GameData.speedStep; } }
    public int NextMaxSpeed { get { return CurrentMaxSpeed + GameData.speedStep; } }
    public int NextSpeedCoins { get { return (int)GameData.upMaxSpeed[id][SpeedLevel]; } }
    public bool SpeedMax { get { return SpeedLevel == GameData.MaxLevel; } }

    public int CurrentBrake { get { return brake + BrakeLevel * GameData.brakeStep; } }
    public int NextBrake { get { return CurrentBrake + GameData.brakeStep; } }
    public int NextBrakeCoins { get { return (int)GameData.upBrake[id][BrakeLevel]; } }
    public bool BrakeMax { get { return BrakeLevel == GameData.MaxLevel; } }

    public int CurrentFuel { get { return fuel + FuelLevel * GameData.fuelStep; } }
    public int NextFuel { get { return CurrentFuel + GameData.fuelStep; } }
    public int NextFuelCoins { get { return (int)GameData.upFuel[id][FuelLevel]; } }
    public bool FuelMax { get { return FuelLevel == GameData.MaxLevel; } }

    public int CurrentAcc { get { return acc + AccLevel * GameData.accStep; } }
    public int NextAcc { get { return CurrentAcc + GameData.accStep; } }
    public int NextAccCoins { get { return (int)GameData.upAcc[id][AccLevel]; } }
    public bool AccMax { get { return AccLevel == GameData.MaxLevel; } }

    int Level(string stat)
    {
        return PlayerPrefs.GetInt(stat + id, 0);
    }

    void SetLevel(string stat, int level)
    {
        PlayerPrefs.SetInt(stat + id, level);
    }
}
