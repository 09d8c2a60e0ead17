/*
 * Factory contract for one game type: builds the pitch's game algorithm and the result object, and
 * reports the computer level, players model type and test mode.
 */
using Assets.Scripts.Model;

namespace Assets.Scripts.Game
{
    public interface IGameTypeFactory
    {
        ITypeGameAlgorithm createTypeGameAlgorithm(Pitch pitch);
       
        IGameResult createGameResult(Winner winner, int targetLevel, string score, string scoreTime, string results, bool highScoreAchieved, int realLevel);

        int getComputerLevel();

        int getPlayersModelType();

        bool getTestMode();
    }
}
