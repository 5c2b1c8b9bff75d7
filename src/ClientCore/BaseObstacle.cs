/*
 * Base class for obstacle pieces that have hit points. The constructor places the piece, caches
 * its sprite list and looks up a score for its hp. A crush reports a per-hp score to the target
 * manager, and onDisappear shrinks the object away and clears its grid slot by layer.
 */
using System;
using UnityEngine;

namespace ClientCore
{
	public class BaseObstacle : BasePiece
	{
		protected SpriteList spriteList;

		protected float disappearTime = Constants.pieceDisappearTime;

		public BaseObstacle (int _x, int _y, int _hp)
		{
			x = _x;
			y = _y;
			hp = _hp;
			isObstacle = true;
			setType (100);
			createPiece ();
			initObstacleScore ();
		}

		public override void createPiece ()
		{
			base.createPiece ();
			spriteList = m_piece.GetComponent<SpriteList> ();
		}

		private void initObstacleScore ()
		{
			// An hp outside 1..score_obstacle.Length leaves obstacleScore at 0, while hp 2 reads
			// score_obstacle[1].
			if (hp < 1 || hp > Constants.score_obstacle.Length) {
				return;
			}
			obstacleScore = Constants.score_obstacle [hp - 1];
		}

		public override void onCrush (string origin)
		{
			base.onCrush (origin);
			string[] param = new string[] {name, "1", x.ToString (), y.ToString ()};
			GridManager.Instance ().targetManager.addScore (Constants.score_obstacle_per_hp, param);
		}

		protected void onDisappear ()
		{
			if (LeanTween.isTweening (m_piece)) {
				LeanTween.cancel (m_piece);
			}

			// Middle-layer mouse and gasfish pieces are destroyed at once and their slot is
			// cleared before the shrink tween is set up.
			if (layer == "middle") {
				if (this.name == "mouse" || this.name == "gasfish") {
					UnityEngine.Object.Destroy(m_piece);
					GridManager.Instance ().m_grids [x, y].middlePiece = null;
				}
			}

			LeanTween.scale (m_piece, new Vector3 (0, 0, 1), disappearTime).setEase (LeanTweenType.easeOutQuad).setOnComplete (() => {
				UnityEngine.Object.Destroy (m_piece);
				if (layer == "middle") {
					GridManager.Instance ().m_grids [x, y].middlePiece = null;
				}
			});
            // Top and bottom slots are cleared now, not when the tween ends, and only the top
            // layer notifies the grid of the crush.
            if (this.layer == "top") {
				GridManager.Instance ().m_grids [x, y].topPiece = null;
				GridManager.Instance ().m_grids [x, y].onPieceCrush (layer);
			}
            else if (this.layer == "bottom")
            {
                GridManager.Instance().m_grids[x, y].bottomPiece = null;
            }

			playDisappearEffect ();
		}

		public virtual void playDisappearEffect ()
		{

		}

		public virtual void refreshPiece ()
		{
			if (spriteList != null) {
				// hp picks the sprite at index hp-1, so hp 3 shows sprites[2] and the colour
				// name_3.
				if (hp > 0) {
					pieceColor = name + "_" + hp;
					spriteRender.sprite = spriteList.sprites [hp - 1];
				} else if (m_piece != null) {
					UnityEngine.Object.Destroy (m_piece);
				}
			}
		}
	}
}
