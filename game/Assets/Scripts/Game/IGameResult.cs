/*
 * Declares the target-level and winner enums and a result contract that reports the winner,
 * produces text output and saves its data.
 */
namespace Assets.Scripts.Game
{
    public enum TargetLevel
    {
        amateur, semipro, proffesional, hcamateur, hcsemipro, none
    };

    public enum Winner
    {
        player, computer, friend, none
    };

    public interface IGameResult
    {
        string getTextOutput();

        Winner getWinner();

        void SaveData();
    }
}
