/*
 * Contract for a game type's rules: setup, goal handling per side, a boolean time check, a general
 * update, kick-off preparation and the final result.
 */
using Assets.Scripts.Game;
using Assets.Scripts.Model;
namespace Assets.Scripts.Model
{
    public interface ITypeGameAlgorithm
    {

        void initialize();

        void goalScored(bool bBlueScored, bool bRedScored);

        bool updateTimeEvent();

        void update();

        void prepareForKickOff(Team team, Ball.Event ballEvent);

        Assets.Scripts.Game.IGameResult getGameResult();
    }
} 
