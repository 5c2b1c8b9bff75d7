using System;
using System.Collections.Generic;
using ClientCore.BattleEvents;
using UnityEngine;

namespace ClientCore
{
    /// <summary>
    /// The match-3 board of the current level: its cells, the level, its targets, the player's
    /// touches and swaps, lines of three or more and the falling pieces.
    /// </summary>
    public class GridManager
    {
        public static GridManager instance;

        public Grid[,] m_grids;
        public LevelConfig level;
        public TargetManager targetManager;
        public HiddenManager hiddenManager;
        public BeesManager beesManager;
        /// <summary>An item is in use: touches go to it instead of swapping.</summary>
        public bool itemLock;
        public BaseItem gameItem;

        private LogicMain _main;
        private BasePiece _touchedPiece;

        public static GridManager Instance()
        {
            return instance ?? (instance = new GridManager());
        }

        public LevelConfig getLevelConfig()
        {
            return level;
        }

        public LogicMain getMain()
        {
            return _main;
        }

        /// <summary>Builds the board of the level from its file under the scene's board/pieces (made when the scene lacks it).</summary>
        public void StartLevel(int levelId)
        {
            GameObject pieces = GameObject.Find("board/pieces");
            if (pieces == null)
            {
                GameObject board = GameObject.Find("board") ?? new GameObject("board");
                pieces = new GameObject("pieces");
                pieces.transform.SetParent(board.transform);
            }
            foreach (Transform old in pieces.transform)
                UnityEngine.Object.Destroy(old.gameObject);

            level = new LevelConfig(levelId);
            targetManager = new TargetManager(level);
            hiddenManager = new HiddenManager();
            beesManager = new BeesManager();
            itemLock = false;
            gameItem = null;
            _touchedPiece = null;
            MainState_CheckAndCrush.Instance().haveCrushed = false;
            m_grids = new Grid[level.getColumn(), level.getRow()];
            for (int x = 0; x < level.getColumn(); x++)
                for (int y = 0; y < level.getRow(); y++)
                    m_grids[x, y] = new Grid(x, y, level.isValid(x, y));
            for (int layer = 0; layer < level.targetConfig.piece.Length; layer++)
            {
                foreach (Grid grid in m_grids)
                {
                    string name = grid.isValid ? level.getPieceForLayer(layer, grid.x, grid.y) : "none";
                    if (name != "none")
                        grid.setPiece(PieceCreater.createPieceByConfigName(name, grid.x, grid.y));
                }
            }

            GameObject root = pieces.transform.parent.gameObject;
            _main = root.GetComponent<LogicMain>() ?? root.AddComponent<LogicMain>();
            _main.GetFSM().ChangeState(MainState_Idle.instance);
        }

        /// <summary>
        /// A touch on a cell: with an item in use the item takes it; otherwise the first touch
        /// picks a piece (shown larger) and a touch on another piece swaps the two.
        /// </summary>
        public void touchPiece(int x, int y)
        {
            if (itemLock)
            {
                gameItem.onClickPiece(x, y);
                return;
            }
            BasePiece touched = _touchedPiece;
            resizeTouchedPiece();
            BasePiece piece = m_grids[x, y].middlePiece;
            if (touched != null && piece != null && touched != piece)
            {
                swapPiece(touched.x, touched.y, x, y);
            }
            else if (piece != null && touched != piece)
            {
                _touchedPiece = piece;
                piece.transform.localScale = new Vector3(1.1f, 1.1f, 1f);
            }
        }

        /// <summary>The picked piece goes back to its normal size and is no longer picked.</summary>
        public void resizeTouchedPiece()
        {
            if (_touchedPiece != null && _touchedPiece.gameObject != null)
                _touchedPiece.transform.localScale = Vector3.one;
            _touchedPiece = null;
        }

        /// <summary>
        /// The player swaps two neighbouring pieces while the board is idle. A swap that makes no
        /// line is undone; a rainbow swapped with a coloured piece crushes every piece of that colour.
        /// </summary>
        public bool swapPiece(int x1, int y1, int x2, int y2)
        {
            if (itemLock || !(_main.GetFSM().CurrentState() is MainState_Idle) || Math.Abs(x1 - x2) + Math.Abs(y1 - y2) != 1
                || !canSwap(x1, y1) || !canSwap(x2, y2))
                return false;
            Grid a = m_grids[x1, y1];
            Grid b = m_grids[x2, y2];
            exchange(a, b);
            if (a.middlePiece.name == "rainbow" || b.middlePiece.name == "rainbow")
            {
                string colour = a.middlePiece.name == "rainbow" ? b.middlePiece.pieceColor : a.middlePiece.pieceColor;
                foreach (Grid grid in m_grids)
                    if (grid.middlePiece != null && ((colour != null && grid.middlePiece.pieceColor == colour) || grid == a || grid == b))
                        grid.crush("Special");
                MainState_CheckAndCrush.Instance().haveCrushed = true;
            }
            else if (findLines().Count == 0)
            {
                exchange(a, b);
                return false;
            }
            foreach (Grid grid in m_grids)
                if (grid.underPiece is FlipDoor)
                    ((FlipDoor)grid.underPiece).flip();
            _main.GetFSM().ChangeState(MainState_CheckAndCrush.Instance());
            return true;
        }

        private bool canSwap(int x, int y)
        {
            if (!level.isValid(x, y))
                return false;
            Grid grid = m_grids[x, y];
            return grid.topPiece == null && grid.middlePiece != null && grid.middlePiece.moveable && !grid.middlePiece.isDroping;
        }

        private void exchange(Grid a, Grid b)
        {
            BasePiece piece = a.middlePiece;
            a.middlePiece = b.middlePiece;
            b.middlePiece = piece;
            foreach (Grid grid in new[] { a, b })
            {
                grid.middlePiece.x = grid.x;
                grid.middlePiece.y = grid.y;
                grid.middlePiece.setPosition(grid.x, grid.y);
                grid.middlePiece.refreshComponent();
                PieceCreater.nameByCell(grid.middlePiece);
            }
        }

        /// <summary>The colour that a line can be made of at a cell: a resting coloured piece's, else null.</summary>
        private string colourAt(int x, int y)
        {
            if (!level.isValid(x, y))
                return null;
            BasePiece piece = m_grids[x, y].middlePiece;
            if (piece == null || piece.isDroping || piece.isObstacle)
                return null;
            return piece.pieceColor;
        }

        /// <summary>The cells in rows or columns of three or more pieces of one colour.</summary>
        public List<Grid> findLines()
        {
            List<Grid> found = new List<Grid>();
            foreach (Grid grid in m_grids)
            {
                string colour = colourAt(grid.x, grid.y);
                if (colour == null)
                    continue;
                for (int d = 0; d < 2; d++)
                {
                    int dx = 1 - d;
                    int dy = d;
                    // Only from the first cell of a run, which is then measured forwards.
                    if (colourAt(grid.x - dx, grid.y - dy) == colour)
                        continue;
                    int length = 1;
                    while (colourAt(grid.x + dx * length, grid.y + dy * length) == colour)
                        length++;
                    for (int i = 0; length >= 3 && i < length; i++)
                    {
                        Grid cell = m_grids[grid.x + dx * i, grid.y + dy * i];
                        if (!found.Contains(cell))
                            found.Add(cell);
                    }
                }
            }
            return found;
        }

        /// <summary>Crushes every line on the board, then uncovered hiddens and crushed bees; true when a line was crushed.</summary>
        public bool crushLines()
        {
            List<Grid> lines = findLines();
            foreach (Grid grid in lines)
                grid.crush("Normal");
            if (lines.Count == 0)
                return false;
            hiddenManager.crushHiddens();
            beesManager.SplitCoom();
            return true;
        }

        /// <summary>
        /// Each frame: falling pieces move and land, resting pieces fall into empty cells below,
        /// and a column's empty top cell gets a new piece falling in from above.
        /// </summary>
        public void update(float deltaTime)
        {
            for (int y = level.getRow() - 1; y >= 0; y--)
            {
                for (int x = 0; x < level.getColumn(); x++)
                {
                    Grid grid = m_grids[x, y];
                    BasePiece piece = grid.middlePiece;
                    if (piece != null && piece.isDroping)
                    {
                        piece.UpdatePosition(deltaTime);
                        piece.CheckGridChanged();
                    }
                    else if (piece != null)
                    {
                        grid.checkDrop();
                    }
                    else if (grid.isValid && !grid.isDroping && !level.isValid(x, y - 1))
                    {
                        refill(grid);
                    }
                }
            }
        }

        /// <summary>A new piece of a random colour falls into the empty top cell from the cell above it.</summary>
        private void refill(Grid grid)
        {
            List<string> colours = new List<string>();
            Table<TablePiece> table = TSingleton<TableDB>.Singleton.PieceTable;
            for (int i = 0; i < table.RowCount(); i++)
                if (table.GetRowByIndex(i).m_PieceType == 1)
                    colours.Add(table.GetRowByIndex(i).m_PiecePrefab);
            BasePiece piece = PieceCreater.createPieceByConfigName(colours[ToolsFunctions.GetRandom(0, colours.Count)], grid.x, grid.y);
            grid.middlePiece = piece;
            Vector3 to = Common.getPiecePosition(grid.x, grid.y);
            piece.transform.position = Common.getPiecePosition(grid.x, grid.y - 1);
            piece.targetPosX = to.x;
            piece.targetPosY = to.y;
            piece.dropDirection = new Vector2(0, -1);
            piece.StartDrop();
        }

        /// <summary>A piece has landed: a board that is not already checking checks for lines.</summary>
        public void pieceLandedCheck(BasePiece piece)
        {
            if (!(_main.GetFSM().CurrentState() is MainState_CheckAndCrush))
                _main.GetFSM().ChangeState(MainState_CheckAndCrush.Instance());
        }

        /// <summary>Nothing falls, lands, splits or waits to be filled.</summary>
        public bool isStill()
        {
            if (beesManager.isBeesSplit || beesManager.isBeesSecond)
                return false;
            foreach (Grid grid in m_grids)
            {
                BasePiece piece = grid.middlePiece;
                if (grid.isValid && (piece == null || piece.isDroping || piece.landedChecking))
                    return false;
            }
            return true;
        }
    }
}
