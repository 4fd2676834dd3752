/// <summary>
/// Plain enums for ad reward kind, back panel, behavior, car level, game mode, game state,
/// indicators and input type. None sets explicit values, so each member's number is its position
/// from zero, and reordering members changes their numbers.
/// </summary>
public enum AdGetType
{
    Coins,
    Nos,
    NosAndLoad
}

public enum BackPanel
{
    Normal,
    Cars,
    NextCar,
    CarUP,
    Gift
}

public enum BehaviorType
{
    Simulator,
    Racing,
    SemiArcade,
    Drift,
    Fun,
    Custom
}

public enum CarLevel
{
    C,
    B,
    A,
    S,
    /// <summary>
    /// AnyCar comes after the four level members, so it equals 4.
    /// </summary>
    AnyCar
}

public enum GameMode
{
    Classics,
    WeedOut,
    LimitTime,
    TestDrive,
    OneVsOne
}

public enum GameStateLc
{
    NONE,
    MENU,
    EXIT,
    PAUSE,
    GAMEPLAY,
    GAMEOVER,
    MORE
}

public enum IndicatorsOn
{
    Off,
    Right,
    Left,
    All
}

public enum InputType
{
    Mobile,
    Keyboard
}
