/// <summary>
/// 静态数据表: tier unlock prices, gift prices, upgrade prices, the cars and the tracks. Tier
/// arrays are indexed 0 to 4: Amateur, Urban, Club, Professional, Classic.
/// </summary>
public static class GameData
{
    /// <summary>
    /// 用钻石解锁级别的价格
    /// </summary>
    public static int[] unLockedDiamond = { 0, 30, 60, 90, 120 };
    /// <summary>
    /// 解锁级别需要的星星
    /// </summary>
    public static int[] unLcokedStars = { 0, 6, 12, 18, 24 };
    /// <summary>
    /// 礼包价格 (dollars), gift1 to gift3
    /// </summary>
    public static float[] giftprices = { 1.99f, 2.99f, 9.99f };

    /// <summary>
    /// Top upgrade level; levels run 0 to 4.
    /// </summary>
    public const int MaxLevel = 4;
    // 每升一级增加的属性
    public const int speedStep = 10, brakeStep = 300, fuelStep = 2, accStep = 400;

    public static Car[] cars =
    {
        //       id  name       price  coins  level        speed brake fuel  acc
        new Car(0,  "Car 1",  0,     true,  CarLevel.C, 150, 2000, 12, 3000),
        new Car(1,  "Car 2",  3000,  true,  CarLevel.C, 160, 2150, 13, 3300),
        new Car(2,  "Car 3",  6000,  true,  CarLevel.C, 170, 2300, 14, 3600),
        new Car(3,  "Car 4",  10000, true,  CarLevel.C, 180, 2450, 15, 3900),
        new Car(4,  "Car 5",  15000, true,  CarLevel.B, 190, 2600, 16, 4200),
        new Car(5,  "Car 6",  20000, true,  CarLevel.B, 200, 2750, 17, 4500),
        new Car(6,  "Car 7",  28000, true,  CarLevel.B, 210, 2900, 18, 4800),
        new Car(7,  "Car 8",  36000, true,  CarLevel.B, 220, 3050, 19, 5100),
        new Car(8,  "Car 9",  60,    false, CarLevel.A, 230, 3200, 19, 5400),
        new Car(9,  "Car 10", 90,    false, CarLevel.A, 240, 3350, 20, 5700),
        new Car(10, "Car 11", 120,   false, CarLevel.A, 245, 3500, 21, 6000),
        new Car(11, "Car 12", 160,   false, CarLevel.S, 255, 3650, 21, 6200),
        new Car(12, "Car 13", 200,   false, CarLevel.S, 260, 3800, 22, 6400),
    };

    /// <summary>
    /// 升级价格 [car id][current level]: coins for a coin car, diamonds for a diamond car.
    /// </summary>
    public static float[][] upMaxSpeed = UpPrices(1f);
    public static float[][] upBrake = UpPrices(0.8f);
    public static float[][] upFuel = UpPrices(0.6f);
    public static float[][] upAcc = UpPrices(0.9f);

    public static Map[] maps =
    {
        //      id tier scene  mode                 limit car          laps limit(s)
        new Map(0,  0, 0, GameMode.Classics,  CarLevel.AnyCar, 2, 90),
        new Map(1,  0, 1, GameMode.LimitTime, CarLevel.AnyCar, 2, 100),
        new Map(2,  0, 2, GameMode.Classics,  CarLevel.C,      3, 120),
        new Map(3,  1, 0, GameMode.LimitTime, CarLevel.AnyCar, 2, 95),
        new Map(4,  1, 1, GameMode.Classics,  CarLevel.B,      3, 120),
        new Map(5,  1, 2, GameMode.LimitTime, CarLevel.AnyCar, 3, 130),
        new Map(6,  2, 0, GameMode.Classics,  CarLevel.AnyCar, 3, 125),
        new Map(7,  2, 1, GameMode.LimitTime, CarLevel.B,      3, 120),
        new Map(8,  2, 2, GameMode.Classics,  CarLevel.A,      3, 130),
        new Map(9,  3, 0, GameMode.LimitTime, CarLevel.AnyCar, 3, 120),
        new Map(10, 3, 1, GameMode.Classics,  CarLevel.A,      4, 160),
        new Map(11, 3, 2, GameMode.LimitTime, CarLevel.AnyCar, 4, 150),
        new Map(12, 4, 0, GameMode.Classics,  CarLevel.S,      4, 150),
        new Map(13, 4, 1, GameMode.LimitTime, CarLevel.AnyCar, 4, 145),
        new Map(14, 4, 2, GameMode.Classics,  CarLevel.AnyCar, 5, 180),
    };

    /// <summary>
    /// Level n costs (n + 1) times a base that grows with the car's price.
    /// </summary>
    static float[][] UpPrices(float factor)
    {
        float[][] prices = new float[cars.Length][];
        for (int id = 0; id < cars.Length; id++)
        {
            prices[id] = new float[MaxLevel];
            float basePrice = cars[id].CoinsOrDia ? 300 + cars[id].price / 20 : 5 + cars[id].price / 20;
            for (int level = 0; level < MaxLevel; level++)
                prices[id][level] = (int)(basePrice * factor * (level + 1));
        }
        return prices;
    }
}
