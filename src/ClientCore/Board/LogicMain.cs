using System;
using System.Collections.Generic;
using UnityEngine;

namespace ClientCore
{
    /// <summary>The board's behaviour: each frame it runs the scheduled actions, the falling pieces and the board's state.</summary>
    public class LogicMain : MonoBehaviour
    {
        private readonly StateMachine _fsm = new StateMachine();

        public StateMachine GetFSM()
        {
            return _fsm;
        }

        private void Update()
        {
            FrameScheduler.Instance().update();
            GridManager.Instance().update(Time.deltaTime);
            _fsm.Update();
        }
    }

    public class StateMachine
    {
        private MainState _current;

        public MainState CurrentState()
        {
            return _current;
        }

        public void ChangeState(MainState state)
        {
            if (_current != null)
                _current.Exit();
            _current = state;
            state.Enter();
        }

        public void Update()
        {
            if (_current != null)
                _current.Execute();
        }
    }

    public abstract class MainState
    {
        public virtual void Enter()
        {
        }

        public virtual void Execute()
        {
        }

        public virtual void Exit()
        {
        }
    }

    /// <summary>The board waits for the player; a won level shows its victory, and bought rainbows are placed.</summary>
    public class MainState_Idle : MainState
    {
        private static MainState_Idle _instance;

        public static MainState_Idle instance
        {
            get { return _instance ?? (_instance = new MainState_Idle()); }
        }

        public override void Enter()
        {
            GridManager.Instance().targetManager.checkWin();
        }

        public override void Execute()
        {
            if (TSingleton<ItemManager>.Singleton.rainbowCount > 0)
            {
                StateMachine fsm = GridManager.Instance().getMain().GetFSM();
                MainState_PrepareRainbow.instance.onCreated = () => fsm.ChangeState(instance);
                fsm.ChangeState(MainState_PrepareRainbow.instance);
            }
        }
    }

    /// <summary>Crushes the board's lines of three or more, waits until the board is still, and checks again until no line is left.</summary>
    public class MainState_CheckAndCrush : MainState
    {
        private static MainState_CheckAndCrush _instance;

        /// <summary>Pieces were crushed: once the board is still it is checked again.</summary>
        public bool haveCrushed;

        public static MainState_CheckAndCrush Instance()
        {
            return _instance ?? (_instance = new MainState_CheckAndCrush());
        }

        public override void Enter()
        {
            if (GridManager.Instance().crushLines())
                haveCrushed = true;
        }

        public override void Execute()
        {
            GridManager grids = GridManager.Instance();
            if (!grids.isStill())
                return;
            if (haveCrushed)
            {
                haveCrushed = false;
                Enter();
                return;
            }
            grids.getMain().GetFSM().ChangeState(MainState_Idle.instance);
        }
    }

    /// <summary>Turns random plain pieces into the rainbows that the player brought (ItemManager.rainbowCount), then calls onCreated.</summary>
    public class MainState_PrepareRainbow : MainState
    {
        private static MainState_PrepareRainbow _instance;

        public Action onCreated;

        public static MainState_PrepareRainbow instance
        {
            get { return _instance ?? (_instance = new MainState_PrepareRainbow()); }
        }

        public override void Enter()
        {
            List<Grid> plain = new List<Grid>();
            foreach (Grid grid in GridManager.Instance().m_grids)
                if (grid.topPiece == null && grid.middlePiece != null && grid.middlePiece.name == grid.middlePiece.pieceColor)
                    plain.Add(grid);
            ItemManager items = TSingleton<ItemManager>.Singleton;
            for (; items.rainbowCount > 0 && plain.Count > 0; items.rainbowCount--)
            {
                Grid grid = plain[ToolsFunctions.GetRandom(0, plain.Count)];
                plain.Remove(grid);
                grid.middlePiece.ToSpecial("rainbow");
            }
            items.rainbowCount = 0;
            if (onCreated != null)
                onCreated();
        }
    }
}
