/*
 * Turns crushed bee pieces into coom and spreads coom to a neighbour. Callers fill _beesPiece and
 * _effect and set isOnCrush. When isOnCrush is set, SplitCoom despawns the effects and destroys
 * each bee's object, then after animations places coom on the bee's grid and on one random
 * eligible neighbour. isBeesSplit and isBeesSecond are set while those animations run.
 */
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
namespace ClientCore
{
    public class BeesManager
    {
        public bool isOnCrush;
        public List<BasePiece> _beesPiece;
        public List<GameObject> _effect;
        private bool _isBeesSplit = false;

        public bool isBeesSplit
        {
            get { return _isBeesSplit; }
        }

        private bool _isBeesSecond = false;

        public bool isBeesSecond
        {
            get { return _isBeesSecond; }
        }


        /// <summary>
        /// Left, up, right and down offsets, tried in this order when collecting neighbours.
        /// </summary>
        private Point[] directions = new[] {
		    new Point(-1, 0),
		    new Point(0, 1),
		    new Point(1, 0),
		    new Point(0, -1),
	    };

        public BeesManager()
        {
            _beesPiece = new List<BasePiece>();
            _effect = new List<GameObject>();
        }

        public void SplitCoom()
        {
            if (isOnCrush)
            {
                CreatCoom();
            }
        }

        private void CreatCoom()
        {
            for (int i = 0; i < _effect.Count; i++)
            {
                if (_effect[i] != null)
                    TSingleton<PrefabPoolManager>.Singleton.DespawnObject(_effect[i],PREFAB_TYPE.EFFECT) ;
            }
            for (int i = 0; i < _beesPiece.Count; i++)
            {
                Grid localTarget = _beesPiece[i].getGrid();
                GameObject.Destroy(_beesPiece[i].getGameObject());
                // Set for each bee and cleared in that bee's effect callback.
                _isBeesSplit = true;
                EffectManager.playBeesSplitEffect(Common.getPiecePosition(localTarget.x, localTarget.y), Vector3.zero, () =>
                {
                    // An existing top piece has its object destroyed before coom is created in the
                    // top slot.
                    if (localTarget.topPiece != null)
                    {
                        GameObject.Destroy(localTarget.topPiece.getGameObject());
                    }
                    _isBeesSplit = false;
                    localTarget.topPiece = PieceCreater.createPieceByConfigName("coom", localTarget.x, localTarget.y);
                });
                // The neighbour search starts now from the bee's grid, without waiting for the
                // split effect to finish.
                CreatAnother(_beesPiece[i].getGrid());
            }
            // These resets happen at once; the callbacks that fire later use their captured grids,
            // not these lists.
            isOnCrush = false;
            _beesPiece.Clear();
            _effect.Clear();
        }

        private void CreatAnother(Grid grid)
        {
            Dictionary<Grid, int> candidates = getBeesGrids(grid);
            applyBeesToRandomGrid(candidates, grid);
        }

        private Dictionary<Grid, int> getBeesGrids(Grid grid)
        {
            Dictionary<Grid, int> candidates = new Dictionary<Grid, int>();
            GridManager grids = GridManager.Instance();
            for (int i = 0; i < 4; i++)
            {
                Point nextP = new Point(grid.x + directions[i].x, grid.y + directions[i].y);
                // A neighbour qualifies when it is inside the level, has a highest piece that is
                // neither coom nor bees, and is not an obstacle. The value stored is its direction
                // index, 0 to 3.
                if (grids.getLevelConfig().isValid(nextP.x, nextP.y) && 
                    !candidates.ContainsKey(grids.m_grids[nextP .x, nextP.y]) &&
                    grids.m_grids[nextP.x, nextP.y].getHighestPiece() != null &&
                    grids.m_grids[nextP.x, nextP.y].getHighestPiece().name != "coom"&&
                    grids.m_grids[nextP.x, nextP.y].getHighestPiece().name != "bees" &&
                    !grids.m_grids[nextP.x, nextP.y].isObstacle())
                {
                    candidates.Add(grids.m_grids[nextP.x, nextP.y], i);
                }
            }
            return candidates;
        }

        private void applyBeesToRandomGrid(Dictionary<Grid, int> candidates, Grid grid)
        {
            Grid target = null;
            if (target == null && candidates.Count > 0)
            {
                Dictionary<Grid, int>.Enumerator enumerator = candidates.GetEnumerator();
                // The loop advances the enumerator GetRandom(0, Count) + 1 times, rolled once, so
                // each candidate is as likely.
                int index = ToolsFunctions.GetRandom(0, candidates.Count);
                for (int i = 0; i <= index; i++)
                {
                    if (enumerator.MoveNext())
                    {
                        var item = enumerator.Current;
                        target = item.Key;
                    }
                }
            }
            // The effect variant follows the offset, defaulting to the up one. y is checked last,
            // but neighbours differ on one axis only.
            if (target != null && !target.isObstacle()) {
                PIECE_EFFCT_TYPE effectType = PIECE_EFFCT_TYPE.BEES_FENLIESHANG;
                if (target.x - grid.x > 0)
                {
                    effectType = PIECE_EFFCT_TYPE.BEES_FENLIEYOU;
                }
                if (target.x - grid.x < 0)
                {
                    effectType = PIECE_EFFCT_TYPE.BEES_FENLIEZUO;
                }
                if (target.y - grid.y > 0)
                {
                    effectType = PIECE_EFFCT_TYPE.BEES_FENLIESHANG;
                }
                if (target.y - grid.y < 0)
                {
                    effectType = PIECE_EFFCT_TYPE.BEES_FENLIEXIA;
                }
                _isBeesSecond = true;
                // When the effect ends, a coom top piece on the target has its object destroyed
                // and a fresh pick from the same candidates starts. A bees top piece stops here.
                // In every other case, coom included, coom is created in the target's top slot and
                // isBeesSecond clears.
                EffectManager.playBeesFenlieEffect(Common.getPiecePosition(grid.x, grid.y), Vector3.zero, () =>
                {
                    if (target.topPiece != null && target.topPiece.name == "coom")
                    {
                        GameObject.Destroy(target.topPiece.getGameObject());
                        applyBeesToRandomGrid(candidates, grid);
                    }
                    if (target.topPiece != null && target.topPiece.name == "bees")
                    {
                        return;
                    }
                    _isBeesSecond = false;
                    target.topPiece = PieceCreater.createPieceByConfigName("coom", target.x, target.y);

                },effectType);
            }
        }
    }
}
