/*
 * Central set of fixed name strings for the ball, table, mantinels, floor, goals, STEER_ parts,
 * sticks and kicker, so all callers share one spelling for each; the private constructor prevents
 * instances.
 */
namespace Assets.Scripts.Global
{
public class ModelNames
{
    private ModelNames() { }

    /// <summary>
    /// These are static readonly rather than const, so they are read at run time and cannot serve
    /// as switch case labels or attribute arguments.
    /// </summary>
    public static readonly string BALL = "ball";
    public static readonly string TABLE = "table";
    public static readonly string MANTINEL_L = "mantinelL";
    public static readonly string MANTINEL_R = "mantinelR";
    public static readonly string MANTINEL_BRANA_PREDNI = "mantinelBranaPredni";
    public static readonly string MANTINEL_BRANA_ZADNI = "mantinelBranaZadni";

    public static readonly string FLOOR = "floor";

    public static readonly string GOAL_LEFT = "GoalLeft";
    public static readonly string GOAL_RIGHT = "GoalRight";

    public static readonly string STEER_MIDDLE = "steerMiddleA";
    public static readonly string STEER_BACK = "steerBackA";
    public static readonly string STEER_FRONT = "steerFrontA";
    public static readonly string STEER_RIGHT = "steerRightA";
    public static readonly string STEER_LEFT = "steerLeftA";
    public static readonly string STEER_BOTTOM = "steerBottomA";

    public static readonly string PLAYER_STICK_LEFT = "playerStickLeft";
    public static readonly string PLAYER_STICK_RIGHT = "playerStickRight";
    public static readonly string COMPUTER_STICK_LEFT = "computerStickLeft";
    public static readonly string COMPUTER_STICK_RIGHT = "computerStickRight";
    public static readonly string STICK = "stick";
    public static readonly string KICKER = "kicker";

}
}
