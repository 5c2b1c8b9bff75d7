/*
 * Base class for a usable game item. onClickItem registers this instance with the grid manager and
 * locks input to it. onItemUsed releases that lock, resets and crushes pieces, and hands the board
 * back to crush checking.
 */
using System;

namespace ClientCore
{
	public class BaseItem
	{
		System.Action callBack;
		public int itemID;

		public BaseItem (System.Action action)
		{
			callBack = action;
		}

		public virtual void itemStat ()
		{
		}

		public virtual void onClickItem ()
		{
			GridManager.Instance ().itemLock = true;
			GridManager.Instance ().gameItem = this;
			GridManager.Instance ().resizeTouchedPiece ();
		}

		public virtual void onClickPiece (int x, int y)
		{
		}

		public virtual void onItemCanceled ()
		{
		}

		public virtual void onItemUsed ()
		{
			GridManager.Instance ().itemLock = false;
			GridManager.Instance ().gameItem = null;
			ClientCore.MatchGame.Util.MoveHelper.resetPiece ();
			GridManager.Instance ().resizeTouchedPiece ();
			GridManager.Instance ().hiddenManager.crushHiddens ();
			
			MainState_CheckAndCrush.Instance().haveCrushed = true;
			GridManager.Instance().getMain().GetFSM().ChangeState(MainState_CheckAndCrush.Instance());
			
			// The action passed at construction runs after the state change and before the
			// itemStat hook. A null action would throw a NullReferenceException here.
			callBack.Invoke ();
			itemStat ();
		}
	}
}
