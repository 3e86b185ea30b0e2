/// <summary>
/// Locations of both armies, ten Good then ten Evil; GameClass pairs each Good main, home and
/// battle with its Evil twin.
/// </summary>
public enum LocationID
{
    // Good
    GoodMain,
    GoodHome,
    GoodBattle,
    GoodShop,
    GoodPrison,
    GoodHermit,
    GoodEvent,
    GoodSeasonal,
    GoodLab,
    GoodBarracks,

    // Evil
    EvilMain,
    EvilHome,
    EvilBattle,
    EvilShop,
    EvilPrison,
    EvilHermit,
    EvilEvent,
    EvilSeasonal,
    EvilCurses,
    EvilPit
}
