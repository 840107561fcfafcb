/// <summary>
/// The game's shared state: progress, the click lock, the daily gift, the controls choice and the
/// counts of the two props.
/// </summary>
public static class mGameData
{
    public static bool aldreadySign = false;
    // Shared click lock; see UIMain.OnVedioButtonClick.
    public static bool isAlreadyPress = false;
    // Seconds between a tap and its scheduled action.
    public static float speed = 0.2f;
    // Zero-based index of the furthest level reached.
    public static int MaxLevel = 0;
    public static int currentLevel = 0;
    public static GameModel mGameModel = GameModel.MainBegin;
    // Server date of the last sign-in gift, "year/month/day".
    public static string GiftTime = "";
    public static int currentOperation = 0;
    public static bool OnBattle = false;
    public static int currentSquareCount = 0;
    public static int currentLives = 2;
    public static bool aldreadyAccess = false;
    public static bool isHasAccess = true;
    public static bool isFirst = true;
    // Prop 0 is the impact shot, prop 1 the split shot.
    public static int[] propNum = new int[2];
}
