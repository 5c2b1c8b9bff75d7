using MatchGame.MapEditor;

namespace ClientCore
{
    /// <summary>What a level asks for (Targets.m_TargetType).</summary>
    public enum TARGET_TYPE
    {
        COMMON,
        COLLECT,
        HIDDEN,
        COOKY,
        STREAM,
        WEEKLY,
    }

    /// <summary>The level of a number: its file is Level/level_&lt;number&gt;.json.</summary>
    public class LevelConfig : Targets
    {
        private readonly int _level;

        public LevelConfig(int level) : base("level_" + level)
        {
            _level = level;
        }

        public int getIntLevelName()
        {
            return _level;
        }
    }

    /// <summary>Hidden things are found when every cell over them has lost its bottom piece.</summary>
    public class HiddenManager
    {
        private readonly System.Collections.Generic.List<EditorModelHiddenItem> _found = new System.Collections.Generic.List<EditorModelHiddenItem>();

        public void crushHiddens()
        {
            GridManager grids = GridManager.Instance();
            foreach (EditorModelHidden group in grids.getLevelConfig().targetConfig.hidden)
            {
                foreach (EditorModelHiddenItem item in group.list)
                {
                    if (!_found.Contains(item) && isUncovered(grids, item))
                    {
                        _found.Add(item);
                        grids.targetManager.reduceTarget(191);
                    }
                }
            }
        }

        private static bool isUncovered(GridManager grids, EditorModelHiddenItem item)
        {
            for (int x = item.from.x; x <= item.to.x; x++)
                for (int y = item.from.y; y <= item.to.y; y++)
                    if (grids.m_grids[x, y].bottomPiece != null)
                        return false;
            return true;
        }
    }
}

namespace ClientCore.BattleEvents
{
    /// <summary>The level's goals and score while it is played; when every goal is met the victory shows.</summary>
    public class TargetManager
    {
        public EditorModelPieceItem[] targets;
        public int score;
        private bool _won;

        public TargetManager(Targets level)
        {
            targets = level.getTargetCopy();
        }

        /// <summary>A piece was crushed away: its score, and one less of its goal.</summary>
        public void CrushPiece(BasePiece piece)
        {
            score += piece.crushScore + piece.obstacleScore;
            reduceTarget(piece.id);
        }

        public void reduceTarget(int pieceId)
        {
            foreach (EditorModelPieceItem target in targets)
            {
                if (target.piece == pieceId && target.count > 0)
                {
                    target.count--;
                    return;
                }
            }
        }

        /// <summary>Score for a hit; param is the piece name, the count and the cell.</summary>
        public void addScore(int value, string[] param)
        {
            score += value;
        }

        public bool isComplete()
        {
            foreach (EditorModelPieceItem target in targets)
                if (target.count > 0)
                    return false;
            return true;
        }

        /// <summary>Meets every goal at once (the debug key).</summary>
        public void CompleteTarget()
        {
            foreach (EditorModelPieceItem target in targets)
                target.count = 0;
            checkWin();
        }

        /// <summary>Shows the victory once, when every goal is met.</summary>
        public void checkWin()
        {
            if (_won || !isComplete())
                return;
            _won = true;
            UIManager.Singleton.ShowWindow("GameVictory", Constants.EMPTY_PARAM);
        }

        /// <summary>Applies the win (once, when the victory shows): the next level opens and the level's gold (LevelGold.tab) is the reward.</summary>
        public void GameWin()
        {
            int level = GridManager.Instance().getLevelConfig().getIntLevelName();
            GoodsManager.Singleton.levelRewardCount = TSingleton<TableDB>.Singleton.LevelGoldTable[level].m_LevelBaseAward;
            if (GameRecord.User.level <= level)
                GameRecord.User.level = level + 1;
            GameRecord.Singleton.SaveUser();
        }
    }
}
