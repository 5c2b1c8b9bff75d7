using System;
using System.Collections.Generic;
using UnityEngine;

namespace ClientCore
{
    /// <summary>The behaviour on a piece's object: its cell, and the player's touch on it.</summary>
    public class Piece : MonoBehaviour
    {
        public int x;
        public int y;

        private void OnMouseDown()
        {
            GridManager.Instance().touchPiece(x, y);
        }
    }

    /// <summary>The sprites of an obstacle, one for each hp.</summary>
    public class SpriteList : MonoBehaviour
    {
        public Sprite[] sprites;
    }

    /// <summary>How far and how long a piece shakes.</summary>
    public class ShakeInfo
    {
        public Vector3 offset;
        public float time;
    }

    /// <summary>Sorting orders of a piece's sprite.</summary>
    public enum PieceRenderOrder
    {
        Normal = 0,
        Moving = 10,
    }

    /// <summary>Board positions of cells: column x to the right, row y downwards.</summary>
    public static class Common
    {
        public const float CellSize = 0.8f;

        public static Vector3 getPiecePosition(int x, int y)
        {
            return new Vector3(x * CellSize, -y * CellSize, 0);
        }
    }

    /// <summary>Runs actions a number of frames later (ticked by the board each frame).</summary>
    public class FrameScheduler
    {
        private static FrameScheduler _instance;
        private readonly List<KeyValuePair<int, Action>> _actions = new List<KeyValuePair<int, Action>>();

        public static FrameScheduler Instance()
        {
            return _instance ?? (_instance = new FrameScheduler());
        }

        public void add(int frames, Action action)
        {
            _actions.Add(new KeyValuePair<int, Action>(Time.frameCount + frames, action));
        }

        public void update()
        {
            List<KeyValuePair<int, Action>> due = _actions.FindAll(a => a.Key <= Time.frameCount);
            _actions.RemoveAll(a => a.Key <= Time.frameCount);
            foreach (KeyValuePair<int, Action> a in due)
                a.Value();
        }
    }
}

namespace ClientCore.MatchGame.Util
{
    public static class MoveHelper
    {
        /// <summary>Puts every piece that is not falling back on its cell at its normal size.</summary>
        public static void resetPiece()
        {
            foreach (Grid grid in GridManager.Instance().m_grids)
            {
                foreach (BasePiece piece in new[] { grid.bottomPiece, grid.middlePiece, grid.topPiece })
                {
                    if (piece != null && piece.gameObject != null && !piece.isDroping)
                    {
                        piece.setPosition(piece.x, piece.y);
                        piece.transform.localScale = Vector3.one;
                    }
                }
            }
        }
    }
}
