public enum TruckCategory
{
    any,
    ProStock,
    ProStreet,
    ProDiesel
}

/// <summary>
/// RACE is the quick race (race ID 1) as GamePlayController handles it: a random rival, level-based
/// speed and a random environment. It stays last so the names before it keep their own values.
/// </summary>
public enum RaceName
{
    QuickRace,
    MATRIX,
    BARON,
    GENERAL_G,
    TANDOM,
    JUNIOR,
    SLUGS,
    BLOWER,
    GLACIER,
    CHASER,
    FROSTY,
    JUNIOR_2,
    THRILLER,
    MAVERICK,
    BABE,
    RUBBER_BURN,
    SPARK,
    COMEBACK_KID,
    FROSTY_2,
    THRILLER_2,
    MAVERICK_2,
    T_BONE,
    XELERATE,
    RUBBERBURN_2,
    SPARK_2,
    BANDIT,
    POINT,
    CHALLENGE,
    ELIMINATOR,
    RACE = QuickRace
}

/// <summary>
/// The career series; its races run as RaceName.BANDIT, which is what GamePlayController._rscName
/// is compared with.
/// </summary>
public static class RaceSeriesCareerName
{
    public const RaceName Ghost_Racer_Tier1 = RaceName.BANDIT;
}

public enum CareerMode
{
    ROOKIE,
    CLUB,
    PRO
}

public enum PaltformsMat
{
    grass,
    sand,
    snow
}

/// <summary>
/// Race is ResultScore's name for the story-race mode that the other scripts call Normal.
/// </summary>
public enum GameCategory
{
    Normal,
    Career,
    Daily,
    Race = Normal
}

public enum MessageboxCase
{
    FirstBuyTruck,
    Music,
    Sound,
    Tilt,
    DailyBonus,
    WatchAds,
    ExitGame,
    IAPWaterLevel1,
    IAP3100,
    IAP6800,
    IAP16300,
    IAP34500,
    IAP85000,
    ResetGame,
    DailyChallenge
}

public enum PowerUpgrades
{
    coins,
    fuel,
    speedBoost
}

/// <summary>
/// The truck parts whose upgrade level the shop's info panel shows.
/// </summary>
public enum InventoryType
{
    Engine,
    Turbo,
    DriveTrain,
    Suspension,
    Control
}
