/// <summary>
/// Where the game is: the main menu before any level, menus and level changes, or a level in play.
/// </summary>
public enum GameModel
{
    MainBegin,
    UILevel,
    LevelBattle
}
