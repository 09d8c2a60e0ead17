/*
 * Static tuning values for gameplay, sticks, support spots, opponent control and calibration, read
 * directly as Params fields; the public constructor adds nothing, since every member is static.
 */
namespace Assets.Scripts.Global
{
public class Params
{

    public Params() {    }

    #region GAMEPLAY
    /// <summary>
    /// While true, MyLog.info and MyLog.debug write nothing.
    /// </summary>
    public static readonly bool PUBLISHED = true;
    /// <summary>
    /// GameScript waits FIXED_FRAMERATE * 3 fixed steps, 600 with this value, after game over
    /// before loading the menu.
    /// </summary>
    public static readonly int FIXED_FRAMERATE = 200;

    public static readonly int AI_UPDATE_INTERVAL = 5;

    public static readonly int GOALS_TO_WIN = 5;
    public static readonly int TEST_MODE_TIME = 30;
    public static readonly int MOUSE_ROTATE_DIRECTION = 1;
    #endregion

    // ============ STEERS ========================
    public static readonly double MAX_STICK_SHIFT = 50;
    public static readonly double MAX_STICK_ROTATE = 60;

    public static readonly double MAX_STICK_Z_RANGE = 39;
    public static readonly double MAX_STICK_X_RANGE = 76;

    public static readonly double CHANGE_KICKER_ON_STICK_RATIO = 20;
    public static readonly double CHANGE_DEFEND_POSITION_RANGE = 2;

    public static readonly double BALL_START_POSITION = -15;

    // ============ SUPPORT SPOTS ========================
    public static readonly int SUPPORT_SPOT_UPDATE_INTERVAL = 1;
    public static readonly double SUPPORT_SPOT_CHANGE_Z_RANGE = 5;
    public static readonly double SUPPORT_SPOT_TARGET_TOLERANCE = 1;

    public static readonly double SUPPORT_SPOT_STEP_ASIDE = 12;

    // ============ OPPONENTS CONTROL ========================
    public static readonly int CHANGE_CONTROL_DELAY = 0;
    public static readonly double GEOMETRY_AVOIDANCE_OFFSET_FRONT = 3.5;
    public static readonly double GEOMETRY_AVOIDANCE_OFFSET_REAR = 3.5;


    public static readonly bool SMOOTHING_ON = false;
    public static readonly int SAMPLES_FOR_SMOOTHING = 4;

    public static readonly double SHOOT_SCORE_LIMIT = 50;

    // ============ CALIBRATION ========================
    public static readonly double REAL_SHIFT_SPEED_UNIT = -0.06;

    /// <summary>
    /// Static field initialisers run in textual order, so ROTATE_COEF must stay above the two
    /// fields derived from it; placed below them, they would read 0.
    /// </summary>
    public static readonly float ROTATE_COEF = 0.3f;
    /// <summary>
    /// 0.3f widened to double and multiplied by 1.0252 gives about 0.30756; the left stick's 1.1681
    /// gives about 0.35043.
    /// </summary>
    public static readonly double ROTATE_SPEED_DIST_UNIT_RIGHT_STICK = ROTATE_COEF * 1.0252;
    public static readonly double REAL_ROTATE_SPEED_UNIT_RIGHT_STICK = 0;

    public static readonly double ROTATE_SPEED_DIST_UNIT_LEFT_STICK = ROTATE_COEF * 1.1681;
    public static readonly double REAL_ROTATE_SPEED_UNIT_LEFT_STICK = 0;

    /// <summary>
    /// Passed as the first argument to the Ball constructor each time a level loads.
    /// </summary>
    public static readonly double BALL_DIST_UNIT = 0.005;

    public static readonly int CHALLENGE_TRIES = 10;
    public static readonly int CHALLENGE_TIME_MULTIPLIER = 20;
}
}
