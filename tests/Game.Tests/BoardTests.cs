/*
 * Drives the match-three board through the game's own entry points and checks its rules: a level
 * started from the hall is built from its file, and a swap crushes, scores and refills. Obstacles
 * report to the targets only on the hit that ends them, and events reach pieces by type. Crushed
 * bees leave cocoons, debug keys add streams and a rainbow, and level files give the goal counts.
 * Most tests build their board through Board, which resets GameHost and prepares the context and
 * tables before StartLevel, then read everything back from the shared GridManager.Instance(). The
 * target test instead writes its own level files under a fresh temporary data path.
 */
using System.IO;
using ClientCore;
using Loxodon.Framework.Contexts;
using MatchGame.MapEditor;
using SharpCore;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BoardTests
    {
        /// <summary>Starts the player's level as the hall does: launch (guide done), Play, then the main panel's start.</summary>
        internal static GridManager StartLevelFromHall()
        {
            // After Hall, the Send of OpenStartGame to MainPanel starts the level. The
            // three-second Host.Wait lets the start run before the GridManager singleton is
            // returned.
            GameHost.Hall();
            GameHost.Send(GameHost.Window("MainPanel"), "OpenStartGame");
            Host.Wait(3f);
            return GridManager.Instance();
        }

        /// <summary>The board of a level as the game scene builds it, with the tables and bundles the start leaves.</summary>
        static GridManager Board(int level)
        {
            GameHost.Reset();
            // This puts in place, without going through the hall, what the hall start leaves
            // behind: an AssetBundleManager in the application context and the loaded tables.
            // StartLevel needs both before it is called.
            Context.GetApplicationContext().GetContainer().Register<AssetBundleManager>(new AssetBundleManager());
            TSingleton<TableDB>.Singleton.LoadTables();
            GridManager.Instance().StartLevel(level);
            return GridManager.Instance();
        }

        [Fact]
        public void LevelFromTheHallIsBuiltFromItsFileAndASwapCrushesScoresAndRefills()
        {
            // Level one as read from its file. The three cells check one piece in each layer: red
            // in the middle at (0,0), ice at the bottom at (1,0) and bees on top at (4,5).
            GridManager grids = StartLevelFromHall();
            Assert.Equal("red", grids.m_grids[0, 0].middlePiece.name);
            Assert.Equal("ice", grids.m_grids[1, 0].bottomPiece.name);
            Assert.Equal("bees", grids.m_grids[4, 5].topPiece.name);

            // A swap that makes no line is undone.
            Assert.False(grids.swapPiece(0, 1, 1, 1));
            Assert.Equal("blue", grids.m_grids[0, 1].middlePiece.name);

            // Blue (2,0) swapped with red (3,0) gives red red red over two ices.
            GameHost.Send(GameObject.Find("board/pieces/2_0_blue"), "OnMouseDown");
            GameHost.Send(GameObject.Find("board/pieces/3_0_red"), "OnMouseDown");
            Assert.Null(grids.m_grids[0, 0].middlePiece);
            Assert.Null(grids.m_grids[2, 0].middlePiece);
            // Worked numbers: three red pieces are crushed and each of the two ices loses one hp,
            // so the score is 3 × score_piece + 2 × score_obstacle_per_hp. The ice at (0,0) is
            // left with 1 hp.
            Assert.Equal(1, grids.m_grids[0, 0].bottomPiece.hp);
            Assert.Equal(5, grids.targetManager.targets[0].count);
            Assert.Equal(3 * Constants.score_piece + 2 * Constants.score_obstacle_per_hp, grids.targetManager.score);

            // Three seconds later the main FSM must be back in MainState_Idle. The refill must
            // also have settled: every cell holds a middle piece, none still dropping, each at the
            // y that Common.getPiecePosition gives for its cell. A cell left empty would throw on
            // middlePiece and fail the test.
            Host.Wait(3f);
            Assert.IsType<MainState_Idle>(grids.getMain().GetFSM().CurrentState());
            foreach (Grid grid in grids.m_grids)
            {
                Assert.False(grid.middlePiece.isDroping);
                Assert.Equal(Common.getPiecePosition(grid.x, grid.y).y, grid.middlePiece.transform.position.y);
            }
        }

        [Theory]
        [InlineData(2, 40)]
        [InlineData(4, 0)]
        public void ObstacleScoreComesFromItsHp(int hp, int score)
        {
            // The two InlineData rows fix the numbers: an ice with hp 2 scores 40 and one with hp
            // 4 scores 0. Board(1) runs first so the obstacle is made on a started level.
            Board(1);
            Assert.Equal(score, new Obstacle("ice", "bottom", 301, 2, 2, hp).obstacleScore);
        }

        [Fact]
        public void AnObstacleWithoutSpritesKeepsItsPieceWhileItHasHp()
        {
            Board(1);
            var coom = new Obstacle("coom", "top", 342, 2, 2, 2);
            // One Normal crush on the coom made with hp 2 leaves it at hp 1. After a frame
            // getGameObject still returns an object, so the piece is kept while hp remains.
            coom.onCrush("Normal");
            Host.Frame();
            Assert.Equal(1, coom.hp);
            Assert.True(coom.getGameObject() != null);
        }

        [Fact]
        public void OnlyTheHitThatTakesHpToZeroIsReported()
        {
            GridManager grids = Board(1);
            BasePiece ice = grids.m_grids[0, 0].bottomPiece;
            ice.onCrush("Normal");
            // The first hit takes the ice from 2 hp to 1. The score gains one
            // score_obstacle_per_hp, but targets[1] still reads 2 because the ice is not yet
            // ended.
            Assert.Equal(2, grids.targetManager.targets[1].count);
            Assert.Equal(Constants.score_obstacle_per_hp, grids.targetManager.score);
            ice.onCrush("Normal");
            // The second hit ends the ice. targets[1] drops to 1 and the bottom layer of (0,0) is
            // emptied.
            Assert.Equal(1, grids.targetManager.targets[1].count);
            Assert.Null(grids.m_grids[0, 0].bottomPiece);
            // A third hit on the removed piece leaves the count at 1, so an ended obstacle is
            // counted only once.
            ice.onCrush("Normal");
            Assert.Equal(1, grids.targetManager.targets[1].count);
        }

        [Fact]
        public void AClosedFlipDoorKeepsItsPieceAndASwapFlipsIt()
        {
            GridManager grids = Board(1);
            Grid grid = grids.m_grids[4, 4];
            grid.underPiece = PieceCreater.createPieceByConfigName("flipdoor", 4, 4);
            FlipDoor door = (FlipDoor)grid.underPiece;
            // With avaliable false the door is closed. Neither the Normal crush nor the Bomb event
            // lowers the middle piece from its 1 hp.
            door.avaliable = false;
            grid.middlePiece.onCrush("Normal");
            grid.middlePiece.onEventHappen("Bomb");
            Assert.Equal(1, grid.middlePiece.hp);

            Host.Frame();
            // A successful swap elsewhere on the board, the red line at (2,0)/(3,0) from the hall
            // test, opens the door. After that, one Normal crush takes the piece at (4,4) to 0 hp.
            Assert.True(grids.swapPiece(2, 0, 3, 0));
            Assert.True(door.avaliable);
            grid.middlePiece.onCrush("Normal");
            Assert.Equal(0, grid.middlePiece.hp);
        }

        [Fact]
        public void EventsReachThePieceByTheirType()
        {
            GridManager grids = Board(1);
            BasePiece blue = grids.m_grids[1, 5].middlePiece;
            // An event type the piece does not handle, and the call with default arguments, both
            // leave hp at 1.
            blue.onEventHappen("Unknown", "red");
            blue.onEventHappen();
            Assert.Equal(1, blue.hp);
            // Striped records the kind of crush in specialCrush and also takes the last hp.
            blue.onEventHappen("Striped");
            Assert.Equal("Striped", blue.specialCrush);
            Assert.Equal(0, blue.hp);

            // Wrapped with the direction "left" ends the piece at (2,5) as well.
            grids.m_grids[2, 5].middlePiece.onEventHappen("Wrapped", "", "left");
            Assert.Equal(0, grids.m_grids[2, 5].middlePiece.hp);

            // ToStripedH gives the cell a piece named after the colour plus _striped_h, whose
            // pieceColor stays red. That is why the cell is read again rather than through a saved
            // reference.
            grids.m_grids[0, 5].middlePiece.onEventHappen("ToStripedH", "red");
            Assert.Equal("red_striped_h", grids.m_grids[0, 5].middlePiece.name);
            Assert.Equal("red", grids.m_grids[0, 5].middlePiece.pieceColor);
        }

        [Fact]
        public void CrushedBeesLeaveACocoonAndSpreadOneToAPlayableNeighbour()
        {
            GridManager grids = Board(2);
            Host.Wait(3f);
            // (1,0) has the unplayable (0,0) and the board's edge beside it, and a cocoon on (2,0).
            grids.m_grids[2, 0].topPiece = PieceCreater.createPieceByConfigName("coom", 2, 0);
            Grid bees = grids.m_grids[1, 0];
            bees.topPiece = PieceCreater.createPieceByConfigName("bees", 1, 0);
            // The bees' cell, crushed, turns into a cocoon in place. SplitCoom then spreads one
            // more cocoon. Beside (1,0), (2,0) already holds a cocoon, (0,0) is unplayable and the
            // other side is off the board, so (1,1) is the only cell it can reach.
            bees.crush("Normal");
            grids.beesManager.SplitCoom();
            Host.Wait(1f);
            // TimerHeap.Tick runs the timers due after the one-second wait. The asserts then
            // require that both beesManager split flags are cleared once the spread is done.
            TimerHeap.Tick();

            Assert.Equal("coom", bees.topPiece.name);
            Assert.Equal("coom", grids.m_grids[1, 1].topPiece.name);
            Assert.Null(grids.m_grids[0, 0].topPiece);
            Assert.False(grids.beesManager.isBeesSplit || grids.beesManager.isBeesSecond);
        }

        [Fact]
        public void DebugKeysMakeStreamsOnPlayableCellsAndARainbowThatCrushesItsColour()
        {
            GridManager grids = Board(2);
            Host.Wait(3f);
            // These objects carry the TestStream and TestRainbow components, whose key handlers
            // the R and C presses below reach.
            GameHost.Make("TestStream", "TestStream");
            GameHost.Make("TestRainbow", "TestRainbow");
            Host.PressKey(KeyCode.R);
            Host.Frame();
            // R puts a stream on the playable cells only: the unplayable (0,0) gets none, while
            // (1,0) and (4,4) do.
            Assert.Null(grids.m_grids[0, 0].streamPiece);
            Assert.Equal("stream", grids.m_grids[1, 0].streamPiece.name);
            Assert.Equal("stream", grids.m_grids[4, 4].streamPiece.name);

            Host.PressKey(KeyCode.C);
            Host.Frames(2);
            Grid rainbow = null;
            foreach (Grid grid in grids.m_grids)
                if (grid.middlePiece != null && grid.middlePiece.name == "rainbow")
                    rainbow = grid;
            // The partner is the next row up, or row 3 when the rainbow is on row 4. For example,
            // a rainbow at (2,4) swaps with (2,3) and one at (2,1) with (2,2).
            Grid other = grids.m_grids[rainbow.x, rainbow.y == 4 ? 3 : rainbow.y + 1];
            string colour = other.middlePiece.pieceColor;
            Assert.True(grids.swapPiece(rainbow.x, rainbow.y, other.x, other.y));
            // Right after the swap, no middle piece of the partner's colour may remain, so the
            // rainbow crushed every piece of that colour.
            foreach (Grid grid in grids.m_grids)
                Assert.True(grid.middlePiece == null || grid.middlePiece.pieceColor != colour);
        }

        [Fact]
        public void TargetsCountTheGoalsOfCommonCollectAndHiddenLevels()
        {
            GameHost.Reset();
            TSingleton<TableDB>.Singleton.LoadTables();
            // A new GUID folder under the temp path keeps each run's level files apart. The Level
            // folder made next is where the Level helper writes through
            // Application.streamingAssetsPath.
            Host.DataPath = Path.Combine(Path.GetTempPath(), "game-tests", System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Host.DataPath, "StreamingAssets", "Level"));

            Targets common = Level("common", new int[0], 0);
            Assert.Equal(TARGET_TYPE.COMMON, common.m_TargetType);
            // The common level counts one target for each of its two target_common entries.
            Assert.Equal(2, common.getTargetCount());

            // Three collect entries and two collect pieces on the board.
            Targets collect = Level("collect", new[] { 1, 1, 1 }, 0);
            Assert.Equal(TARGET_TYPE.COLLECT, collect.m_TargetType);
            Assert.Equal(5, collect.getTargetCount());

            Targets hidden = Level("hidden", new int[0], 3);
            Assert.Equal(TARGET_TYPE.HIDDEN, hidden.m_TargetType);
            Assert.Equal(7, hidden.getTargetCount());
            // The hidden group's count of 3 shows as the count of the third target copy.
            Assert.Equal(3, hidden.getTargetCopy()[2].count);

            // A level given as text is read from it, not from a file of its name.
            string text = File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Level", "collect.json"));
            // collect.json was written by Level("collect", ...) above, so its text yields the same
            // 5 targets. No file named unsaved exists.
            Assert.Equal(5, new Targets("unsaved", text).getTargetCount());
        }

        /// <summary>A 12x9 level file (the area the collect count scans) with two goals, collect entries and hiddens.</summary>
        static Targets Level(string name, int[] collect, int hiddenCount)
        {
            // The grid string has one character per cell, 12 × 9 = 108, all '1'. Every level made
            // here shares the two common goals set next.
            EditorModelTarget level = new EditorModelTarget { column = 12, row = 9, grid = new string('1', 108), leveltype = "common", target_collect = collect };
            level.target_common = new[] { new EditorModelPieceItem(0, 101, 7), new EditorModelPieceItem(0, 102, 4) };
            level.piece = new EditorModelLayer[2];
            // Both piece layers get 9 rows of 12 zeros, so each layer is a full 12 × 9 grid in the
            // serialized file.
            for (int layer = 0; layer < 2; layer++)
            {
                level.piece[layer] = new EditorModelLayer { row = new EditorModelRow[9] };
                for (int y = 0; y < 9; y++)
                    level.piece[layer].row[y] = new EditorModelRow { col = new int[12] };
            }
            // The two 201 entries are the collect pieces: on layer 1, in the last row (row 8), at
            // its first and last column, the corners of the scanned area.
            level.piece[1].row[8].col[0] = 201;
            level.piece[1].row[8].col[11] = 201;
            // A hidden group is added only for a positive hiddenCount. It has one item running
            // from the default position to x = 1 and takes hiddenCount as its count.
            if (hiddenCount > 0)
            {
                EditorModelHiddenItem item = new EditorModelHiddenItem { from = new EditorModelPosition(), to = new EditorModelPosition { x = 1 } };
                level.hidden = new[] { new EditorModelHidden { count = hiddenCount, list = new[] { item } } };
            }
            // The file is the level name plus .json, the same name then passed to new
            // Targets(name), which reads it back.
            File.WriteAllText(Path.Combine(Application.streamingAssetsPath, "Level", name + ".json"), JsonUtility.ToJson(level));
            return new Targets(name);
        }
    }
}
