/*
 * Holds one player's id, name, level, league flag, best score with its time and two ranking places
 * as read-only fields fixed at construction and exposed only through getter methods. Values can
 * arrive typed, or as strings that the third constructor parses and forwards to the typed one, so
 * both paths fill the fields the same way.
 */
namespace Assets.Scripts.Game {
    public class PlayerInfo
    {
        private readonly long uid;
        private readonly string name;
        private readonly int level;
        private readonly bool league;
        private readonly int highScore;
        private readonly int highScoreTime;
        private readonly int globalRanking;
        private readonly int friendsRanking;

        /// <summary>
        /// Only uid and name are set here; level, highScore, highScoreTime and both rankings stay 0
        /// and league stays false, the C# field defaults.
        /// </summary>
        public PlayerInfo()
        {
            uid = 0;
            name = string.Empty;
        }

        public PlayerInfo(long uid, string name, int level, bool league, int highScore, int highScoreTime, int globalRanking, int friendsRanking)
        {
            this.uid = uid;
            this.name = name;
            this.level = level;
            this.league = league;
            this.highScore = highScore;
            this.highScoreTime = highScoreTime;
            this.globalRanking = globalRanking;
            this.friendsRanking = friendsRanking;
        }

        /// <summary>
        /// Each numeric string goes through long.Parse or int.Parse and league through bool.Parse,
        /// which accepts true or false in any letter case; a null or malformed value throws before
        /// any field is set.
        /// </summary>
        public PlayerInfo(string uid, string name, string level, string league, string highScore, string highScoreTime, string globalRanking, string friendsRanking)
            :this(long.Parse(uid), name, int.Parse(level), bool.Parse(league), int.Parse(highScore), int.Parse(highScoreTime), int.Parse(globalRanking), int.Parse(friendsRanking))
        {
        }

        public long getUid()
        {
            return uid;
        }

        public string getName()
        {
            return name;
        }

        public int getLevel()
        {
            return level;
        }

        public bool getLeague()
        {
            return league;
        }

        public int getHighScore()
        {
            return highScore;
        }

        public int getHighScoreTime()
        {
            return highScoreTime;
        }

        public int getGlobalRanking()
        {
            return globalRanking;
        }

        public int getFriendsRanking()
        {
            return friendsRanking;
        }
    }
}
