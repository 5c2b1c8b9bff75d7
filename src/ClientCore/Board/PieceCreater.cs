using UnityEngine;

namespace ClientCore
{
    /// <summary>Makes pieces by their prefab name, from the Piece table or the Obstacle table.</summary>
    public static class PieceCreater
    {
        /// <summary>Obstacle.tab's layer numbers (0..3) as the board's layer names.</summary>
        private static readonly string[] Layers = { "under", "bottom", "middle", "top" };

        /// <summary>Names the piece's object after its cell and itself, e.g. "2_0_red", so that it can be told apart.</summary>
        public static void nameByCell(BasePiece piece)
        {
            piece.gameObject.name = piece.x + "_" + piece.y + "_" + piece.name;
        }

        public static BasePiece createPieceByConfigName(string name, int x, int y)
        {
            Table<TablePiece> pieces = TSingleton<TableDB>.Singleton.PieceTable;
            for (int i = 0; i < pieces.RowCount(); i++)
            {
                TablePiece row = pieces.GetRowByIndex(i);
                if (row.m_PiecePrefab == name)
                {
                    BasePiece piece = new BasePiece();
                    piece.x = x;
                    piece.y = y;
                    piece.id = row.m_ID;
                    piece.name = name;
                    piece.layer = "middle";
                    piece.hp = 1;
                    piece.moveable = true;
                    piece.crushScore = Constants.score_piece;
                    // A plain (1) or special (2) piece matches by its colour: "red_striped_v" is red.
                    if (row.m_PieceType <= 2)
                        piece.pieceColor = name.Split('_')[0];
                    piece.m_piece = BasePiece.InstantiatePiece(name);
                    piece.createPiece();
                    nameByCell(piece);
                    return piece;
                }
            }
            Table<TableObstacle> obstacles = TSingleton<TableDB>.Singleton.ObstacleTable;
            for (int i = 0; i < obstacles.RowCount(); i++)
            {
                TableObstacle row = obstacles.GetRowByIndex(i);
                if (row.m_ObstaclePath == name)
                {
                    if (name == "flipdoor")
                        return new FlipDoor(row.m_ID, x, y, row.m_ObstacleHP);
                    return new Obstacle(name, Layers[row.m_ObstacleLayer], row.m_ID, x, y, row.m_ObstacleHP);
                }
            }
            Debug.LogError("No piece or obstacle named " + name);
            return null;
        }
    }

    /// <summary>An obstacle of the Obstacle table: it loses hp when crushed and disappears at 0; crushed bees split into cocoons.</summary>
    public class Obstacle : BaseObstacle
    {
        public Obstacle(string _name, string _layer, int _id, int _x, int _y, int _hp) : base(_x, _y, _hp)
        {
            name = _name;
            layer = _layer;
            id = _id;
            m_piece = InstantiatePiece(name);
            createPiece();
            PieceCreater.nameByCell(this);
        }

        public override void createPiece()
        {
            // The base constructor calls this before the name is known: the object is made after.
            if (m_piece != null)
                base.createPiece();
        }

        public override void onCrush(string origin)
        {
            base.onCrush(origin);
            if (hp > 0)
            {
                refreshPiece();
            }
            else if (hp == 0 && name == "bees")
            {
                GridManager.Instance().beesManager._beesPiece.Add(this);
                GridManager.Instance().beesManager.isOnCrush = true;
            }
            else if (hp == 0)
            {
                onDisappear();
            }
        }
    }

    /// <summary>A door under a cell that opens and closes with each move; a closed door keeps its cell's pieces from being crushed.</summary>
    public class FlipDoor : Obstacle
    {
        public bool avaliable = true;

        public FlipDoor(int _id, int _x, int _y, int _hp) : base("flipdoor", "under", _id, _x, _y, _hp)
        {
        }

        public void flip()
        {
            avaliable = !avaliable;
        }
    }
}
