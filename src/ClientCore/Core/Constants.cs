using System.Collections.Generic;

namespace ClientCore
{
    public static class Constants
    {
        /// <summary>Parameters of a window shown without any.</summary>
        public static readonly object[] EMPTY_PARAM = new object[0];

        // Pieces falling onto the board (StartGameState sets the speed and the acceleration).
        public static int pieceDropType = 2;
        public static float pieceDropTime = 0.1f;
        public static float pieceDropSpeed = 0.01f;
        public static float pieceDropAccelerate = 0.0063f;
        public static float pieceDropSpeedMax = 0.3f;
        public static float DROP_SPEED_MODIFIER = 60f;
        public static float pieceDisappearTime = 0.2f;

        /// <summary>The score of a crushed obstacle by its hp (1..3), and of each hit on one.</summary>
        public static int[] score_obstacle = { 20, 40, 60 };
        public static int score_obstacle_per_hp = 10;
        /// <summary>The score of a crushed piece.</summary>
        public static int score_piece = 60;

        /// <summary>How far below the start a flying reward dips before it arcs into its counter.</summary>
        public static float gapoffest = 2f;

        /// <summary>Levels after which the hall's activities open.</summary>
        public static int FoodOpenLevel = 12;
        public static int GourmetMachineOpenLevel = 20;
        public static int JuiceOpenLevel = 25;

        /// <summary>The chance that the juice activity reopens, by the whole days since it last ran (2 or 3 and more).</summary>
        public static float[] juice_open_rate = { 0f, 0f, 0.5f, 0.8f };

        /// <summary>Board event names and the kind of effect each has on a piece (BasePiece.onEventHappen).</summary>
        public static readonly Dictionary<string, int> ElementTypeString = new Dictionary<string, int>
        {
            { "Coloring", 0 },
            { "NormalAffect", 1 },
            { "SpecialAffect", 2 },
            { "Bomb", 3 },
            { "Wrapped", 4 },
            { "Striped", 5 },
            { "Xshape", 6 },
            { "ToStripedV", 7 },
            { "ToStripedH", 8 },
            { "ToWrapped", 9 },
            { "ToXshape", 10 },
            { "ToFish", 11 },
        };
    }
}
