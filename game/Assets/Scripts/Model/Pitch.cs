/*
 * Owns the table objects, ball, goals and both teams, and runs the per-frame game step. Call
 * setComponents before initialize and update, because both use the team fields. Each update
 * applies the last AI stick results. When the regulator fires, it collects results from the
 * finished AI worker thread, refreshes all object wrappers, and starts a new worker. It then
 * checks for goals, an out-of-bounds ball, a ball stuck under a red kicker, a deadlock or a dead
 * zone, and hands restarts to the game algorithm through prepareForKickOff. Every method that
 * changes shared game state waits for the running worker first.
 */
using Assets.Scripts.AI.FSM.PlayerComputer;
using Assets.Scripts.AI.FSM.TeamComputer;
using Assets.Scripts.Game;
using Assets.Scripts.Global;
using Assets.Scripts.Model;
using Assets.Scripts.Steering;
using Assets.Scripts.Utils;
using System;
using System.Threading;
using UnityEngine;

namespace Assets.Scripts.Model
{
    /// <summary>
    /// Central game state for one match. Most rules are delegated to the ITypeGameAlgorithm made by
    /// the factory.
    /// </summary>
    public class Pitch
    {
        private readonly Ball ball;
        private readonly Goal goalRed;
        private readonly Goal goalBlue;
        private readonly InfoBoard infoBoard;
        private readonly ScoreBoard scoreBoard;
        private readonly IGameTypeFactory gameTypeFactory;
        private readonly PlayerInfo playerInfo;
        private readonly bool bTestMode;

        /// <summary>
        /// Snapshots of wall and floor positions taken once in the constructor; later movement of
        /// those objects is not reflected.
        /// </summary>
        private readonly GlobalWrapper wrapper_floor;
        private readonly GlobalWrapper wrapper_rMantinel;
        private readonly GlobalWrapper wrapper_lMantinel;
        private readonly GlobalWrapper wrapper_branaPredni;
        private readonly GlobalWrapper wrapper_branaZadni;
        private readonly GlobalWrapper wrapper_plane;

        private readonly double tableWidth;
        private Team teamRed;
        private Team teamBlue;

        private readonly int goalsToWin = Params.GOALS_TO_WIN;

        private bool bGoalKeeperHasBall = false;
        private bool bGameOn = false;
        private bool bPaused = false;
        private bool bGoalScored = false;

        private Team teamInControl;
        private Team teamOnTurn;

        private string collisionObject;

        /// <summary>
        /// Counts consecutive updates in which the ball stays within radius 2 of ballUnderPosition
        /// on red's side; UNDER_LIMIT is one second of fixed frames.
        /// </summary>
        private int underCounter = 0;
        private static readonly int UNDER_LIMIT = Params.FIXED_FRAMERATE * 1;

        /// <summary>
        /// Counts slow-ball updates on red's side. At F fixed frames per second, the stuck-under
        /// state is forced after 2F and a kickoff after 4F.
        /// </summary>
        private int deadLockCounter = 0;
        private static readonly int DEADLOCK_UNDER_LIMIT = Params.FIXED_FRAMERATE * 2;
        private static readonly int DEADLOCK_LIMIT = Params.FIXED_FRAMERATE * 4;

        private Vector3D recentBallVelocity = new Vector3D();
        /// <summary>
        /// A far-away point, so inRadius fails until something sets BallUnderPosition.
        /// </summary>
        private Vector3D ballUnderPosition = new Vector3D(-1000, -1000, -1000);

        private readonly ITypeGameAlgorithm gameAlgorithm;
        private readonly Regulator regulator;
        /// <summary>
        /// Latest results from a finished AI pass; update applies them every frame, whether or not
        /// a new pass has finished.
        /// </summary>
        private StickVector svResultLeft;
        private StickVector svResultRight;

        private AIThread aiThread;
        private Thread thread;

        private int counter;

        /// <summary>
        /// Finds table parts by name under the TABLE object. TableWidth is half of the floor box
        /// collider's X size. The worker thread built here is not started; update starts each new
        /// worker.
        /// </summary>
        public Pitch(IGameTypeFactory gameTypeFactory,
                    Ball ball, Goal goalRed, Goal goalBlue, ScoreBoard scoreBoard, InfoBoard infoBoard, PlayerInfo playerInfo)
        {
            this.gameTypeFactory = gameTypeFactory;

            this.ball = ball;
            this.goalRed = goalRed;
            this.goalBlue = goalBlue;
            this.scoreBoard = scoreBoard;
            this.infoBoard = infoBoard;

            var table = GameObject.Find(ModelNames.TABLE);
            var floor = table.transform.Find(ModelNames.FLOOR);
            var wallBranaPredni = table.transform.Find(ModelNames.MANTINEL_BRANA_PREDNI);
            var wallBranaZadni = table.transform.Find(ModelNames.MANTINEL_BRANA_ZADNI);
            var wallMantinelL = table.transform.Find(ModelNames.MANTINEL_L);
            var wallMantinelR = table.transform.Find(ModelNames.MANTINEL_R);

            wrapper_floor = new GlobalWrapper(new GameObjectWrapper(floor.transform.position), null, null);
            wrapper_branaPredni = new GlobalWrapper(new GameObjectWrapper(wallBranaPredni.transform.position), null, null);
            wrapper_branaZadni = new GlobalWrapper(new GameObjectWrapper(wallBranaZadni.transform.position), null, null);
            wrapper_lMantinel = new GlobalWrapper(new GameObjectWrapper(wallMantinelL.transform.position), null, null);
            wrapper_rMantinel = new GlobalWrapper(new GameObjectWrapper(wallMantinelR.transform.position), null, null);

            // half of width
            tableWidth = ((BoxCollider)floor.collider).size.x / 2;

            gameAlgorithm = gameTypeFactory.createTypeGameAlgorithm(this);
            this.playerInfo = playerInfo;
            bTestMode = gameTypeFactory.getTestMode();

            regulator = new Regulator(Params.AI_UPDATE_INTERVAL);

            aiThread = new AIThread(teamRed, teamBlue);
            thread = new Thread(ThreadWorker);
            thread.Priority = ThreadPriority.Lowest;

            nullCollisionObject();
        }

        /// <summary>
        /// Must be called before initialize, which pairs these teams as opponents.
        /// </summary>
        public void setComponents(Team teamRed, Team teamBlue)
        {
            this.teamRed = teamRed;
            this.teamBlue = teamBlue;
        }

        /// <summary>
        /// Only the red team receives GlobalTeamState here.
        /// </summary>
        public void initialize()
        {
            teamRed.setTeamOpponent(teamBlue);
            teamBlue.setTeamOpponent(teamRed);

            teamRed.getFSM().setPGlobalState(new GlobalTeamState());

            gameAlgorithm.initialize();
        }

        public double TableWidth
        {
            get { return tableWidth; }
        }

        public void ThreadWorker()
        {
            aiThread.run();
        }

        /// <summary>
        /// When the regulator is ready, it waits for the previous worker, copies its stick results,
        /// refreshes wrappers from the scene, and starts a fresh lowest-priority worker. The
        /// wrappers are refreshed only while no worker is running. Stick motion is applied every
        /// frame after that. Rule checks are skipped while the ball is hidden or a goal is pending.
        /// </summary>
        public void update()
        {
            bool isComputed = regulator.IsReady();
            if (isComputed)
            {
                if (thread.IsAlive)
                {
                    thread.Join();
                }

                svResultLeft = aiThread.SvResultLeft;
                svResultRight = aiThread.SvResultRight;

                UpdateWrapper();

                aiThread = new AIThread(teamRed, teamBlue);
                thread = new Thread(ThreadWorker);
                thread.Priority = ThreadPriority.Lowest;
                thread.Start();
            }

            // apply results from computation

            WorldObjects.getInstance().ComputerStickLeftApplyHandMotion((float)svResultLeft.getStickShift(),
                                                                        (float)svResultLeft.getStickRotate());

            WorldObjects.getInstance().ComputerStickRightApplyHandMotion((float)svResultRight.getStickShift(),
                                                                        (float)svResultRight.getStickRotate());

            gameAlgorithm.update();

            // hidden ball -> nothing happen 
            if (!WorldObjects.getInstance().BallHidden && !bGoalScored)
            {
                bool goalBlueA = goalBlue.scored(ball);
                bool goalRedA = goalRed.scored(ball);
                // The ball is hidden and bGoalScored is set before the algorithm is told, so later
                // frames skip these checks until setGoalScored(false).
                if (goalBlueA || goalRedA)
                {
                    if (!WorldObjects.getInstance().BallHidden)
                    {
                        // hide ball after goal was scored
                        bGoalScored = true;
                        WorldObjects.getInstance().BallHide();
                        gameAlgorithm.goalScored(goalBlueA, goalRedA);
                        recentBallVelocity = ball.getVelocity();
                        return;
                    }
                }

                // A ball with real Y outside 0..100 is out. The kickoff goes to the opponent of
                // the team that last touched it, taken from teamInControl.
                if (ball.getRealPosition().getY() < 0 || ball.getRealPosition().getY() > 100)
                {
                    // last player which touch the ball case free kick, not me (the one which control) !!!
                    prepareForKickOff(teamInControl.getTeamOpponent(), Ball.Event.OUT);
                    recentBallVelocity = ball.getVelocity();
                    return;
                }

                // When the time event returns false, the rest of this frame is skipped, including
                // the recentBallVelocity update at the end.
                if (gameAlgorithm.updateTimeEvent() == false)
                {
                    return;
                }

                // Post-increment means the state fires on the (UNDER_LIMIT + 2)th consecutive
                // qualifying update. Any other frame clears the reference point and the count.
                if (ballUnderPosition.inRadius(ball.getPosition(), 2) && (teamRed.isBallOnMySide()))
                {
                    if (underCounter++ > UNDER_LIMIT)
                    {
                        underCounter = 0;
                        MyLog.debug("SETTING STUCKED UNDER STATE");
                        if (thread.IsAlive) thread.Join();
                        teamRed.getKickerAtZonePos(ball.getPosition().getX(), ball.getPosition().getZ())
                               .getFSM().changeState(new StuckedUnderState());
                        return;
                    }
                }
                else
                {
                    ballUnderPosition = new Vector3D(-1000, -1000, -1000);
                    underCounter = 0;
                }

                // bluetooth player could hit the ball multiple times
                // require counter to be more then 1 step along multiple updates
                if (
                    (ball.getVelocity().getX().isInOpenInterval(-7, 7))
                    &&
                    (ball.getVelocity().getZ().isInOpenInterval(-7, 7))
                 )
                {
                    // Once past DEADLOCK_UNDER_LIMIT, this forces StuckedUnderState on every slow
                    // update. The counter itself grows only in the next condition, and only while
                    // the ball is on red's side.
                    if (teamRed.isBallOnMySide() && deadLockCounter > DEADLOCK_UNDER_LIMIT)
                    {
                        MyLog.debug("DEADLOCK STUCKED UNDER STATE");
                        if (thread.IsAlive) thread.Join();
                        teamRed.getKickerAtZonePos(ball.getPosition().getX(), ball.getPosition().getZ())
                               .getFSM().changeState(new StuckedUnderState());
                    }

                    // Past DEADLOCK_LIMIT, the counter resets and red restarts with an ERROR
                    // event. Otherwise dead-zone kickoffs are checked, blue first, without
                    // resetting the counter.
                    if (teamRed.isBallOnMySide() && deadLockCounter++ > DEADLOCK_LIMIT)
                    {
                        deadLockCounter = 0;
                        prepareForKickOff(teamRed, Ball.Event.ERROR);
                        return;
                    }
                    else if (teamBlue.ballAtDeadZone())
                    {
                        prepareForKickOff(teamBlue, Ball.Event.UNREACHABLE);
                    }
                    else if (teamRed.ballAtDeadZone())
                    {
                        prepareForKickOff(teamRed, Ball.Event.UNREACHABLE);
                    }
                }
                else
                {
                    deadLockCounter = 0;
                }
            }

            recentBallVelocity = ball.getVelocity();
        }

        /// <summary>
        /// Red's sticks are fed the computer stick wrappers and blue's sticks the player stick
        /// wrappers; each stick also refreshes its kickers' wrappers.
        /// </summary>
        private void UpdateWrapper()
        {
            ball.UpdateWrapper(WorldObjects.getInstance().ActualBallWrapper());

            // exchange for another (industrial) app config
            var sample = WorldObjects.getInstance();

            getTeamRed().getStickLeft().UpdateWrapper(sample.ActualComputerStickLeftWrapper());
            getTeamRed().getStickLeft().UpdateKickersWrappers(sample.ActualComputerStickLeftKickersWrapper());
            getTeamRed().getStickRight().UpdateWrapper(sample.ActualComputerStickRightWrapper());
            getTeamRed().getStickRight().UpdateKickersWrappers(sample.ActualComputerStickRightKickersWrapper());

            getTeamBlue().getStickLeft().UpdateWrapper(sample.ActualPlayerStickLeftWrapper());
            getTeamBlue().getStickLeft().UpdateKickersWrappers(sample.ActualPlayerStickLeftKickersWrapper());
            getTeamBlue().getStickRight().UpdateWrapper(sample.ActualPlayerStickRightWrapper());
            getTeamBlue().getStickRight().UpdateKickersWrappers(sample.ActualPlayerStickRightKickersWrapper());
        }

        /// <summary>
        /// Waits for the worker, then resets the regulator so the next AI pass is timed from this
        /// restart.
        /// </summary>
        public void prepareForKickOff(Team team, Ball.Event ballEvent)
        {
            if (thread.IsAlive) thread.Join();
            regulator.reset();
            gameAlgorithm.prepareForKickOff(team, ballEvent);
        }

        public void togglePause()
        {
            bPaused = !bPaused;
        }

        public bool isPaused()
        {
            return bPaused;
        }

        public bool goalKeeperHasBall()
        {
            return bGoalKeeperHasBall;
        }

        public void setGoalKeeperHasBall(bool bGoalKeeperHasBall)
        {
            this.bGoalKeeperHasBall = bGoalKeeperHasBall;
        }

        public Team getTeamOnTurn()
        {
            return teamOnTurn;
        }

        public bool isGameOver()
        {
            return gameAlgorithm.getGameResult() != null;
        }

        public IGameTypeFactory getGameTypeFactory()
        {
            return gameTypeFactory;
        }

        public IGameResult getGameResult()
        {
            return gameAlgorithm.getGameResult();
        }

        public PlayerInfo getPlayerInfo()
        {
            return playerInfo;
        }

        public void setGameOn(bool gameOn)
        {
            this.bGameOn = gameOn;
        }

        public void setTeamOnTurn(Team team)
        {
            teamOnTurn = team;
        }

        public void setTeamBlueOnTurn()
        {
            teamOnTurn = teamBlue;
        }

        public void setTeamRedOnTurn()
        {
            teamOnTurn = teamRed;
        }

        public void setTeamBlueInControl()
        {
            teamInControl = teamBlue;
        }

        public void setTeamRedInControl()
        {
            teamInControl = teamRed;
        }

        // register striker name for player relevant touch of the ball
        // touch of the ball could be player free kick
        // for multiple kickers configuration
        public void setTeamInControl(string strName)
        {
            if (strName == "kicker")
            {
                teamInControl = teamBlue;
            }
            else if (strName.StartsWith("kicker"))
            {
                teamInControl = teamRed;
            }
        }

        /// <summary>
        /// Acts only when a team is on turn and red's FSM is in ReadyToGoTeamState. Then the ball
        /// is placed at that team's reset X, AI timing restarts and red switches to defending. It
        /// returns false when nothing was done.
        /// </summary>
        public bool resetBall()
        {
            if (teamOnTurn != null
                && teamRed.getFSM().getPCurrentState() is ReadyToGoTeamState)
            {
                if (thread.IsAlive) thread.Join();
                WorldObjects.getInstance().BallReset(teamOnTurn.resetBallXPos(), Params.BALL_START_POSITION);
                regulator.reset();
                getTeamRed().getFSM().changeState(new DefendTeamState());
                return true;
            }
            return false;
        }

        /// <summary>
        /// Searches blue first and then red, and returns null when neither team knows the name.
        /// </summary>
        public Kicker getKicker(string kickerRigidBodyName)
        {
            Kicker kicker = teamBlue.getKicker(kickerRigidBodyName);
            if (kicker == null)
            {
                kicker = teamRed.getKicker(kickerRigidBodyName);
            }
            return kicker;
        }

        public GameObjectWrapper getObjectFloor()
        {
            return wrapper_floor.GameObjectWrapper;
        }

        public GameObjectWrapper getObjectRMantinel()
        {
            return wrapper_rMantinel.GameObjectWrapper;
        }

        public GameObjectWrapper getObjectLMantinel()
        {
            return wrapper_lMantinel.GameObjectWrapper;
        }

        public GameObjectWrapper getObjectBranaPredni()
        {
            return wrapper_branaPredni.GameObjectWrapper;
        }

        public GameObjectWrapper getObjectBranaZadni()
        {
            return wrapper_branaZadni.GameObjectWrapper;
        }

        public Team getTeamRed()
        {
            return teamRed;
        }

        public Team getTeamBlue()
        {
            return teamBlue;
        }

        public Goal getGoalRed()
        {
            return goalRed;
        }

        public Goal getGoalBlue()
        {
            return goalBlue;
        }

        public Ball getBall()
        {
            return ball;
        }

        public InfoBoard getInfoBoard()
        {
            return infoBoard;
        }

        public ScoreBoard getScoreBoard()
        {
            return scoreBoard;
        }

        public int getGoalsToWin()
        {
            return goalsToWin;
        }

        public bool isGameOn()
        {
            return bGameOn;
        }

        public bool getTestMode()
        {
            return bTestMode;
        }

        public void setGoalScored(bool bGoalScored)
        {
            this.bGoalScored = bGoalScored;
        }

        public bool getGoalScored()
        {
            return bGoalScored;
        }

        public Vector3D getRecentBallVelocity()
        {
            return recentBallVelocity;
        }

        /// <summary>
        /// Waits for the worker before changing teamInControl, which the AI pass may read.
        /// </summary>
        public void setCollisionObject(string name)
        {
            if (thread.IsAlive) thread.Join();
            setTeamInControl(name);
            collisionObject = name;
        }

        /// <summary>
        /// Also called by the constructor, so getCollisionObject never returns null before the
        /// first collision.
        /// </summary>
        public void nullCollisionObject()
        {
            collisionObject = string.Empty;
        }

        public string getCollisionObject()
        {
            return collisionObject;
        }

        public Vector3D BallUnderPosition
        {
            get { return ballUnderPosition; }
            set { this.ballUnderPosition = value; }
        }

        public void resetRegulator()
        {
            regulator.reset();
        }
    }
}
