/// <summary>
/// The game's shared state: plain static fields that every script reads and writes.
/// </summary>
public class globals
{
    public static string gameMode = "menu";
    public static string newScreen = "menu";
    public static int canMove = 0;
    public static int cpuDifficulty = 0;
    public static int loopMovement = 0;
    public static int shotLimit = 0;
    // Above 0, player 3 takes part; above 1, player 4 does too.
    public static int totalPlayers = 0;
    // 0 is the red team on the left, 1 the cyan team on the right.
    public static int p1team = 0;
    public static int p2team = 1;
    public static int p3team = 0;
    public static int p4team = 1;
    // 1 puts the player on a controller; 0 leaves it to the computer.
    public static int p2active = 0;
    public static int p3active = 0;
    public static int p4active = 0;
    // Red team's score, and cyan team's.
    public static int p1score = 0;
    public static int p2score = 0;
    // Units a second; lasers start at x = -3 or 3 and are spent past 4 or -4.
    public static float laserSpeed = 4f;
    // Each ship's height, published every frame for the computer ships' aim.
    public static float p1y = 0f;
    public static float p2y = 0f;
    public static float p3y = 0f;
    public static float p4y = 0f;
    // Heights of recent lasers of each team, and of the enemies, eight slots each.
    public static float[] redLasers = new float[8];
    public static float[] cyanLasers = new float[8];
    public static float[] enemyPosns = new float[8];
}
