using UnityEngine;

namespace ClientCore
{
    /// <summary>A cell of the board: its layers of pieces (under, bottom, middle, top) and its stream.</summary>
    public class Grid
    {
        public int x;
        public int y;
        public bool isValid;
        public BasePiece underPiece;
        public BasePiece bottomPiece;
        public BasePiece middlePiece;
        public BasePiece topPiece;
        public BasePiece streamPiece;
        /// <summary>A piece is falling out of this cell; no new piece enters it from above until it has left.</summary>
        public bool isDroping;

        public Grid(int x, int y, bool isValid)
        {
            this.x = x;
            this.y = y;
            this.isValid = isValid;
        }

        /// <summary>Puts the piece in the slot of its layer.</summary>
        public void setPiece(BasePiece piece)
        {
            if (piece.layer == "under")
                underPiece = piece;
            else if (piece.layer == "bottom")
                bottomPiece = piece;
            else if (piece.layer == "top")
                topPiece = piece;
            else
                middlePiece = piece;
        }

        /// <summary>The piece the player sees on top: the cover, or else the middle piece.</summary>
        public BasePiece getHighestPiece()
        {
            return topPiece ?? middlePiece;
        }

        public bool isObstacle()
        {
            BasePiece piece = getHighestPiece();
            return piece != null && piece.isObstacle;
        }

        /// <summary>
        /// Lets the middle piece fall one cell when the cell below is playable and empty: the piece
        /// moves there and starts falling towards it. False when it cannot fall.
        /// </summary>
        public bool checkDrop()
        {
            BasePiece piece = middlePiece;
            GridManager grids = GridManager.Instance();
            if (piece == null || !piece.moveable || topPiece != null || !grids.getLevelConfig().isValid(x, y + 1))
                return false;
            Grid below = grids.m_grids[x, y + 1];
            if (below.middlePiece != null)
                return false;
            middlePiece = null;
            below.middlePiece = piece;
            piece.y = below.y;
            piece.refreshComponent();
            PieceCreater.nameByCell(piece);
            piece.dropFromGrid = this;
            isDroping = true;
            Vector3 to = Common.getPiecePosition(below.x, below.y);
            piece.targetPosX = to.x;
            piece.targetPosY = to.y;
            piece.dropDirection = new Vector2(0, -1);
            piece.StartDrop();
            return true;
        }

        /// <summary>A piece of the layer was crushed away: the middle piece, no longer held, may fall.</summary>
        public void onPieceCrush(string layer)
        {
            checkDrop();
        }

        /// <summary>A line crushes this cell: its cover if it has one, else its middle piece and the piece below it.</summary>
        public void crush(string origin)
        {
            if (topPiece != null)
            {
                topPiece.onCrush(origin);
                return;
            }
            BasePiece piece = middlePiece;
            if (piece != null)
            {
                piece.onCrush(origin);
                if (piece.hp <= 0 && !piece.isObstacle)
                {
                    TSingleton<PrefabPoolManager>.Singleton.DespawnObject(piece.gameObject, PREFAB_TYPE.PIECE);
                    middlePiece = null;
                }
            }
            if (bottomPiece != null)
                bottomPiece.onCrush(origin);
        }

        /// <summary>Covers a playable cell with stream (once), which counts for the stream goal.</summary>
        public void createStream()
        {
            if (!isValid || streamPiece != null)
                return;
            streamPiece = new BasePiece();
            streamPiece.x = x;
            streamPiece.y = y;
            streamPiece.id = 161;
            streamPiece.name = "stream";
            streamPiece.layer = "jam";
            streamPiece.m_piece = BasePiece.InstantiatePiece("stream");
            streamPiece.createPiece();
            PieceCreater.nameByCell(streamPiece);
            GridManager.Instance().targetManager.reduceTarget(streamPiece.id);
        }
    }
}
