/*
 * Holds one board piece's state and its GameObject: grid coordinates and layer, hit points and
 * scores, and drop motion. onEventHappen maps an event name through Constants.ElementTypeString to
 * an overridable hook, and a crush that takes hp to zero hands the piece to the target manager.
 * Each frame UpdatePosition moves the object toward its target or the disappear line.
 * CheckGridChanged then detects arrival, re-seats the piece, and either speeds the fall up or
 * calls onLanded, which schedules the landed check two frames later.
 */
using System;
using UnityEngine;
using ClientCore.MatchGame.Util;
using Loxodon.Framework.Contexts;
using Loxodon.Framework.Bundles;

namespace ClientCore
{
    public class BasePiece
    {
        public int x;
        public int y;
        public int id;
        public string layer;
        public string name;
        public string pieceColor;
        public bool isMoving;
        public bool moveable { get; set; }
        public bool isCrushing;
        protected bool _isDroping;
        public GameObject m_piece;
        public int hp;
        public int obstacleScore;
        public int specialScore;
        public bool isCollectPiece;
        public bool isObstacle;
        public int crushScore;
        public bool needSecondEffect;
        public bool noEffect;
        public float delayCrushTime;
        private int m_type;
        public Vector3 shownPos;
        /// <summary>
        /// This is the drop end point. UpdatePosition clamps the local position to it, and
        /// CheckGridChanged treats an exact match of the world position as arrival.
        /// </summary>
        public float targetPosX;
        public float targetPosY;
        public Grid dropFromGrid;
        protected SpriteRenderer _spriteRender;
        protected Animator _animator;
        protected Transform _transform;
        /// <summary>
        /// When set, landing crushes the piece at once instead of scheduling the landed check.
        /// </summary>
        public bool isLandToCrush;
        public bool landedChecking;
        public bool haveStream;
        private bool _isShaking;
        public bool isHoldGrid;
        /// <summary>
        /// When both values are -999 there is no disappear line. Otherwise the piece falls to this
        /// point and then jumps to shownPos.
        /// </summary>
        public float disappearPosX = -999;
        public float disappearPosY = -999;
        /// <summary>
        /// Current fall speed. It starts at pieceDropTime for drop type 1 and at 0 otherwise, grows
        /// by pieceDropAccelerate each frame the piece has not landed, is capped at
        /// pieceDropSpeedMax, and is reset in onLanded.
        /// </summary>
        public float dropSpeed = Constants.pieceDropType==1?Constants.pieceDropTime:0f;
        /// <summary>
        /// This is the per-axis sign of motion. A positive y is logged as an error and leaves y
        /// unchanged.
        /// </summary>
        public Vector2 dropDirection = Vector2.zero;
        public string specialCrush = string.Empty;
        public BasePiece bottomPiece;

        public bool isDroping
        {
            get { return _isDroping; }
        }

        public void StartDrop()
        {
            _isDroping = true;
        }

        public void StopDrop()
        {
            _isDroping = false;
        }

        public SpriteRenderer spriteRender
        {
            get { return _spriteRender; }
        }

        public Animator animator
        {
            get { return _animator; }
        }

        public Transform transform
        {
            get { return _transform; }
        }
        
        /// <summary>
        /// m_piece, x, y and layer must be set before this runs. It caches components, preferring a
        /// SpriteRenderer on the root over one on a child, then positions and reparents the object.
        /// </summary>
        public virtual void createPiece()
        {
            _transform = m_piece.transform;
            _animator = m_piece.GetComponentInChildren<Animator>(true);
            _spriteRender = m_piece.GetComponent<SpriteRenderer>();
            if (_spriteRender == null)
            {
                _spriteRender = m_piece.GetComponentInChildren<SpriteRenderer>();
            }
            setPosition(x, y);
            refreshComponent();
        }
        
        /// <summary>
        /// Loads the named prefab from the element bundle through the application context's
        /// AssetBundleManager and returns a new unparented instance. No BasePiece is set up for it.
        /// </summary>
        public static GameObject InstantiatePiece(string name)
        {
            AssetBundleManager bundleMgr = Context.GetApplicationContext().GetService<AssetBundleManager>();
            IBundle bundle = bundleMgr.GetBundle("piece/prefabs/element"); 
            
            var prefab = bundle.LoadAsset<GameObject>("02.Piece/Prefabs/Element/" + name + ".prefab");
            return GameObject.Instantiate(prefab);
        }

        public bool updatable
        {
            get { return _updateble; }
            set { _updateble = value; }
        }
        private bool _updateble = true;

        public GameObject getGameObject()
        {
            return m_piece;
        }

        public GameObject gameObject
        {
            get { return m_piece; }
        }


        /// <summary>
        /// Looks the grid up by the current x and y, so the result follows the piece when those
        /// fields change.
        /// </summary>
        public Grid getGrid()
        {
            return GridManager.Instance().m_grids[x, y];
        }

        public GridManager gridManager
        {
            get { return GridManager.instance; }
        }

        public string GetName()
        {
            return name;
        }

        protected int getType()
        {
            return m_type;
        }

        public virtual void onBomb()
        {
            Debug.Log("炸弹爆炸");
            onCrush("Special");
        }

        public virtual void onColoring(string color)
        {
        }

        /// <summary>
        /// A closed flip door under the piece blocks the crush and leaves hp untouched. Otherwise
        /// hp drops by one, and only the step that lands exactly on zero reports the piece to the
        /// target manager, so hp 2 takes two crushes.
        /// </summary>
        public virtual void onCrush(string origin)
        {
            if (GridManager.Instance().m_grids[x, y].underPiece != null && GridManager.Instance().m_grids[x, y].underPiece.name.Equals("flipdoor"))
            {
                FlipDoor flipDoor = (FlipDoor)GridManager.Instance().m_grids[x, y].underPiece;
                if (!flipDoor.avaliable)
                {
                    return;
                }
            }
            hp--;
            if (hp == 0)
            {
                GridManager.Instance().targetManager.CrushPiece(this);
            }
        }

        public virtual void onEventHappen(params string[] param)
        {
            // A closed flip door (id 331) beneath makes this method ignore the event. param[0] is
            // mapped to a type code and unknown names do nothing; codes 0 and 7 to 11 read
            // param[1], so they need a second element.
            if (GridManager.Instance().m_grids[x, y].underPiece != null && GridManager.Instance ().m_grids [x, y].underPiece.id == 331) {
				FlipDoor flipDoor = (FlipDoor)GridManager.Instance ().m_grids [x, y].underPiece;
				if (!flipDoor.avaliable) {
					return;
				}
			}

            if (param.Length > 0)
            {
                string eventName = param[0];
                int type;
                if (!string.IsNullOrEmpty(eventName) && Constants.ElementTypeString.TryGetValue(eventName, out type))
                {
                    switch (type)
                    {
                        case 0:
                            onColoring(param[1]);
                            break;
                        case 1:
                            onNormalAffect();
                            break;
                        case 2:
                            onSpecialAffect();
                            break;
                        case 3:
                            Debug.Log("炸弹3");
                            onBomb();
                            break;
                        case 4:
                            // A wrapped event crushes the piece. With exactly three parameters it
                            // also passes the event name and param[2] to the directional hook.
                            onWrapped();
                            if (param.Length == 3)
                            {
                                onSpecialAffect(param[0], param[2]);
                            }
                            break;
                        case 5:
                            onStriped();
                            break;
                        case 6:
                            onXshape();
                            break;
                        case 7:
                            // Codes 7 to 11 rebuild the piece as a special of the colour in
                            // param[1]; for example, param[1] "red" with code 9 asks for
                            // "red_wrapped".
                            ToSpecial(param[1] + "_striped_v");
                            break;
                        case 8:
                            ToSpecial(param[1] + "_striped_h");
                            break;
                        case 9:
                            ToSpecial(param[1] + "_wrapped");
                            break;
                        case 10:
                            ToSpecial(param[1] + "_xshape");
                            break;
                        case 11:
                            ToSpecial(param[1] + "_fish");
                            break;
                    }
                }
            }
        }

        public virtual void StartLanding(Vector3 pos)
        {
            if (_animator != null)
            {
                _animator.enabled = true;
                _animator.SetInteger("State" ,2);
            }
        }

        public virtual void onLanded()
        {
            if(getGameObject() != null)
            {
                StopDrop();
				// Resets dropSpeed for the next fall. Drop type 1 restarts at pieceDropTime, while
				// type 2 restarts at zero and clears the disappear line.
				if (Constants.pieceDropType == 1) {
					dropSpeed = Constants.pieceDropTime;
				}
				if (Constants.pieceDropType == 2) {
					dropSpeed = 0;
					disappearPosX = -999;
				}
                // A piece flagged to crush on landing is crushed immediately and never waits for
                // the landed check.
                if (isLandToCrush)
                {
                    onCrush("Special");
                    landedChecking = false;
                }
                else
                {
                    landedChecking = true;
                    // make sure that only if all pieces are completely dropped down and then let them to check if it can crush.
                    FrameScheduler.Instance().add(2, () =>
                    {
                        GridManager.Instance().pieceLandedCheck(this);
                        landedChecking = false;
                    });
                }

                // Squash and stretch: the piece scales to 1.12x0.88 over 0.08 s, then to 0.94x1.06
                // over 0.12 s, then back to 1x1 over 0.04 s, each step chained on the previous
                // one's completion. The landing sound plays at once.
                LeanTween.scale(getGameObject(), new Vector3(1.12f, 0.88f, 0), 0.08f).setEase(LeanTweenType.linear).setOnComplete(() =>
                {
                    LeanTween.scale(getGameObject(), new Vector3(0.94f, 1.06f, 0), 0.12f).setEase(LeanTweenType.linear).setOnComplete(() =>
                    {
                        LeanTween.scale(getGameObject(), new Vector3(1f, 1f, 0), 0.04f).setEase(LeanTweenType.linear);
                    });
                });
                SoundManager.instance.PlayAudio(12, 0, false);
            }
        }

        public virtual void onNormalAffect()
        {
        }

        public virtual void onSpecialAffect()
        {
        }

        public virtual void onSpecialAffect(string eventName, string direction)
        {
        }

        public virtual void onStriped()
        {
            specialCrush = "Striped";
            onCrush("Special");
        }

        public virtual void onWrapped()
        {
            onCrush("Special");
        }

        public virtual void onXshape()
        {
            onCrush("Special");
        }

        public virtual void refreshComponent()
        {
            if (getGameObject().GetComponent<Piece>() != null)
            {
                getGameObject().GetComponent<Piece>().x = x;
                getGameObject().GetComponent<Piece>().y = y;
            }
        }

        public virtual void setEffectActive(bool active)
        {
        }

        /// <summary>
        /// The layer picks a z offset: top -0.5, conveyor 0.3, jam 0.4, bottom 0.5, under 1, and
        /// any other layer 0.
        /// </summary>
        public void setPosition(int x, int y)
        {
            float addedPositionZ = 0;
            if(layer == "bottom")
            {
                addedPositionZ = 0.5f;
            }
            if (layer == "top")
            {
                addedPositionZ = -0.5f;
            }
			if (layer == "jam") {
				addedPositionZ = 0.4f;
			}
            if(layer == "conveyor")
            {
                addedPositionZ = 0.3f;
            }
            if(layer == "under")
            {
                addedPositionZ = 1f;
            }
			// Uses the x and y parameters, not the fields, and reparents the object under
			// board/pieces. GameObject.Find must locate that object, or .transform throws.
			getGameObject().transform.position = Common.getPiecePosition(x, y) + new Vector3(0, 0, addedPositionZ);
            getGameObject().transform.SetParent(GameObject.Find("board/pieces").transform);
            //动态合批需要将layer设置跟transform的parent一致
            ToolsFunctions.SetLayer(m_piece, m_piece.transform.parent.gameObject.layer, true);
        }

        protected void setType(int val)
        {
            m_type = val;
        }

        /// <summary>
        /// Returns the current object to the pool and puts a newly created piece of the given
        /// config name into this grid's middle slot, replacing this one.
        /// </summary>
        public virtual void ToSpecial(string _name)
        {
            TSingleton<PrefabPoolManager>.Singleton.DespawnObject(m_piece, PREFAB_TYPE.PIECE);
            GridManager.Instance().m_grids[x, y].middlePiece = PieceCreater.createPieceByConfigName(_name, x, y);
        }

        public override string ToString()
        {
            return string.Format("x:{0},y:{1},color:{2}", x, y, name);
        }

        public int Type()
        {
            return m_type;
        }

        public bool isShaking
        {
            get { return _isShaking; }
        }

        /// <summary>
        /// Moves the object by info.offset and back, ping-pong with two loops of info.time each.
        /// isShaking stays true until the tween completes; for bombs, animator state 3 runs during
        /// the shake and state 4 after it.
        /// </summary>
        public void ShakeSlightly(ShakeInfo info,bool isBomb)
        {
            _isShaking = true;
            Vector3 to = this.getGameObject().transform.localPosition + info.offset;
            if (animator != null && isBomb)
            {
                animator.enabled = true;
                animator.SetInteger("State", 3);
            }
            LeanTween.moveLocal(this.getGameObject(), to, info.time).setEase(LeanTweenType.linear).setLoopCount(2).setLoopPingPong().setOnComplete(() =>
            {
                _isShaking = false;
                if (animator != null && isBomb)
                {
                    animator.SetInteger("State",4);
                }
            });
        }

        /// <summary>
        /// Arrival is an exact float match against the target while no disappear line is set. On
        /// arrival the source grid's drop flag clears and the piece is re-seated, but it only lands
        /// when its grid reports no further drop.
        /// </summary>
        public void CheckGridChanged()
        {
            Vector3 pos = getGameObject().transform.position;
            bool isLanded = false;
            if (disappearPosX == -999 && pos.x == targetPosX && pos.y == targetPosY)
            {
                if (dropFromGrid != null)
                {
                    dropFromGrid.isDroping = false;
                }
                setPosition(this.x, this.y);
                isLanded = !this.getGrid().checkDrop();

                if (isLanded) {
                    onLanded();
                }
            }
            // Once the piece is at or below the disappear line, the overshoot carries over. With
            // the line at y 2 and the piece at 1.8, it moves to shownPos plus (0, -0.2, 0), and
            // the line is cleared so later frames aim at the target.
            if (disappearPosX != -999 && pos.y <= disappearPosY)
            {
                float delatPosY = pos.y - disappearPosY;
                getGameObject().transform.position = shownPos + new Vector3(0, delatPosY, 0);
                disappearPosX = -999;
                disappearPosY = -999;
            }
            // Every frame without a landing speeds the fall up to the cap. This includes an
            // arrival where the grid continues the drop.
            if (!isLanded)
            {
                dropSpeed += Constants.pieceDropAccelerate;
                dropSpeed = Mathf.Min(dropSpeed,Constants.pieceDropSpeedMax);
            }
        }

        /// <summary>
        /// Each axis moves by dropSpeed x direction x deltaTime x DROP_SPEED_MODIFIER, clamped at
        /// the stop point: the disappear line when set, else the target. For example, speed 2,
        /// direction y -1, dt 0.5 and modifier 1 from y 1 with stop 0.2 gives 0, which clamps to
        /// 0.2.
        /// </summary>
        public void UpdatePosition(float delataTime)
        {
            if (getGameObject() != null)
            {
                Vector3 pos = getGameObject().transform.localPosition;
                float newPosX = pos.x + dropSpeed * dropDirection.x * delataTime * Constants.DROP_SPEED_MODIFIER;
                float newPosY = pos.y + dropSpeed * dropDirection.y * delataTime * Constants.DROP_SPEED_MODIFIER;
				float stopPosX = 0;
				float stopPosY = 0;

                if (disappearPosX != -999 || disappearPosY != -999)
                {
					stopPosX = disappearPosX;
					stopPosY = disappearPosY;
                }
                else 
                {
					stopPosX = targetPosX;
					stopPosY = targetPosY;
                }

				// An axis with zero direction snaps straight to the stop coordinate, and a moving
				// axis halts on reaching it.
				if (dropDirection.x > 0)
				{
					
					newPosX = newPosX >= stopPosX ? stopPosX : newPosX;
				} 
				else if (dropDirection.x < 0)
				{
					newPosX = newPosX <= stopPosX ? stopPosX : newPosX;
				}
				else
				{
					newPosX = stopPosX;
				}

				if (dropDirection.y < 0)
				{
					newPosY = newPosY <= stopPosY ? stopPosY : newPosY;
				} 
				else if (dropDirection.y > 0)
				{
					Debug.LogError("Exception!");
				}
				else 
				{
					newPosY = stopPosY;
				}


				getGameObject().transform.localPosition = new UnityEngine.Vector3(newPosX, newPosY, pos.z);
            }
        }

        public Action onFinishSwapAnimation;

        public void ExitAnimationState(AnimatorStateInfo stateInfo)
        {
            OnAnimationStateExit(stateInfo);
            
            if (onFinishSwapAnimation != null)
                onFinishSwapAnimation();
        }

        protected virtual void OnAnimationStateExit(AnimatorStateInfo stateInfo)
        {
        }

        /// <summary>
        /// The enum's numeric value becomes the sorting order. This needs the SpriteRenderer cached
        /// by createPiece.
        /// </summary>
        public void ChangeRenderOrder(PieceRenderOrder renderOrder)
        {
            spriteRender.sortingOrder = (int)renderOrder;
        }
    }
}
