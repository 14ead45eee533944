/*
 * Turns player input into single-cell moves on a grid for a block-pushing game. Requested
 * directions wait in the `directions` queue. Each call to CheckNextMove takes one of them and
 * passes it to Gameplay.MovingPlayer, but only while controls are unlocked and the fixed-step
 * timer has reached hitFrequency. A tap target set by MovePathfind is resolved in CheckNextMove by
 * InternalMoveWithPathFind, which either queues a single push or runs a bounded breadth-first
 * search (GetPath) and queues every step of the route, optionally animating a trail marker along
 * it. The lock flags lockControls, locket and axisNeutral gate movement, and a coroutine clears
 * the lock once input is neutral. The class also switches Rewired map sets, tracks the active
 * input type and drives controller rumble together with a camera shake.
 */
using Ixmefen.Utils;
using PigeonCoopToolkit.Effects.Trails;
using Rewired;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Rewired.Integration.UnityUI;
using DG.Tweening;

namespace Ixmefen.Inputs
{
    public class InputsController : MonoBehaviour
    {
        public bool MoveBlockSafe = true;

        public TouchController touchController;
        public Action OnInputChange;
        public Action OnInput;

        public Gameplay gameplay;
        public WorldManager worldManager;
        public RewiredStandaloneInputModule inputModule;
        public GameObject floor;
        /// <summary>
        /// Horizontal plane at height 0.1 facing up. FloorPos raycasts against it, so a screen
        /// point maps to a floor-level world point even where there are no colliders.
        /// </summary>
        private Plane plane = new Plane(Vector3.up, new Vector3(0, 0.1f, 0));

        /// <summary>
        /// Set by every move or pathfind request. CheckNextMove resets it on entry, before any
        /// early return.
        /// </summary>
        public bool newMove;
        bool pathfind;
        bool pathfindShowVisualTrail = false;
        bool pushMode;
        Vector3 pathfindTo;

        /// <summary>
        /// Each CheckNextMove call dequeues one direction. The capacity of 5 is only an initial
        /// size, and the queue grows when PathFind enqueues a whole route.
        /// </summary>
        public Queue<Directions> directions = new Queue<Directions>(5);
        public int currentDir = -1;
        public Directions dir;
        public bool hasSwiped = false;
        public Vector2 hitRelativePos;
        public Vector2 previousHit;

        public InputType lastInputType;
        public InputsMode inputsMode = InputsMode.Gameplay;

        public GameObject pathIndicator;
        public ParticleSystem tapIndicator;
        public ParticleSystem tapDotIndicator;
        public LayerMask MovableMask;

        /// <summary>
        /// The direction dequeued on the previous CheckNextMove call. It is compared with the new
        /// one to detect a change of direction while pushing.
        /// </summary>
        private Directions previousDir;
        public bool lockMoving;
        public int playerId;
        public Player rewiredInput;

        /// <summary>
        /// Grows in FixedUpdate until it reaches hitFrequency. CheckNextMove forwards a move only
        /// once it is at least hitFrequency.
        /// </summary>
        public float inputTimer;
        public bool lockControls;
        /// <summary>
        /// Handle of the running unlock watcher, kept so that a new request can stop the old
        /// watcher first.
        /// </summary>
        Coroutine coroutineUnlockControlsWhenNeutral;
        public int previousPosition = -1;
        /// <summary>
        /// RemoveLock clears lockControls only while this is true, and the unlock coroutine waits
        /// for it.
        /// </summary>
        public bool axisNeutral = true;
        
        [Range(0, 2)]
        public float hitFrequency = 1;

        /// <summary>
        /// Set by AddLock and cleared by RemoveLock. While it is true, the unlock coroutine never
        /// clears lockControls, however neutral the axes are.
        /// </summary>
        public bool locket;

        public Text txtNewImput;
        private int countNewInput;

        private Coroutine coroutineVibrate;

        void Awake()
        {
            // The Rewired player is fetched in Awake so that Start, where PlayerMenu runs, can
            // already use it.
            this.rewiredInput = ReInput.players.GetPlayer(this.playerId);
        }

        void Start()
        {
            // Gameplay maps are enabled first. The remote check runs last, so Remote overrides
            // Joystick when both conditions hold.
            this.PlayerMenu(InputsMode.Gameplay);
            if (Tools.IsTVDevice || SharedData.usePad == true)
            {
                this.ChangeInputType(InputType.Joystick);
            }

            if (SharedData.useRemote == true)
            {
                this.ChangeInputType(InputType.Remote);
            }
        }

        /// <summary>
        /// Raises both flags. Only RemoveLock clears locket, so a lock taken here outlives the
        /// unlock coroutine until RemoveLock is called.
        /// </summary>
        public void AddLock()
        {
            this.lockControls = true;
            this.locket = true;
        }

        /// <summary>
        /// locket is always cleared. lockControls stays true if the axes are not neutral, until
        /// something else clears it, such as the coroutine started by LockControls(true).
        /// </summary>
        public void RemoveLock()
        {
            if (this.axisNeutral)
            {
                this.lockControls = false;
            }
            this.locket = false;
        }

        /// <summary>
        /// No duplicate check is made, so repeated calls stack several steps.
        /// </summary>
        public void Move(Directions dir)
        {
            this.directions.Enqueue(dir);
            this.newMove = true;
        }

        /// <summary>
        /// Only records the target. The route is computed later in CheckNextMove from the player's
        /// position at that moment, once the player has stopped moving.
        /// </summary>
        public void MovePathfind(Vector3 pos, bool showVisually = true)
        {
            this.pathfind = true;
            pathfindTo = pos;
            this.newMove = true;
            this.pathfindShowVisualTrail = showVisually;
        }

        public void StopPathfind()
        {
            this.pathfind = false;
        }

        /// <summary>
        /// PathFind calls this before enqueuing a new route, so that steps from an older request
        /// are not mixed into it. It also drops any pending pathfind target.
        /// </summary>
        public void StopMove()
        {
            this.newMove = false;
            this.directions.Clear();
            this.StopPathfind();
        }

        /// <summary>
        /// Reports whether controls are locked. A locked query still fires OnInput. With
        /// autoUnlock, the state is captured before the watcher starts, because StartCoroutine runs
        /// the body synchronously up to its first yield. The lock can therefore already be cleared
        /// by the time this returns true.
        /// </summary>
        public bool LockControls(bool autoUnlock = false)
        {
            if(this.lockControls && this.OnInput != null)
            {
                this.OnInput();
            }
            if (autoUnlock)
            {
                bool hasLocked = this.lockControls;
                this.UnlockControlsWhenNeutral();
                return hasLocked;
            }
            else
            {
                return this.lockControls;
            }
        }

        /// <summary>
        /// Stopping the previous watcher first keeps a single polling coroutine alive at a time.
        /// </summary>
        public void UnlockControlsWhenNeutral()
        {
            if (this.coroutineUnlockControlsWhenNeutral != null)
            {
                this.StopCoroutine(this.coroutineUnlockControlsWhenNeutral);
            }

            this.coroutineUnlockControlsWhenNeutral = this.StartCoroutine(this.CoroutineUnlockControlsWhenNeutral());
        }

        /// <summary>
        /// Polls once per frame. It releases the lock once the axes are neutral, or the lock is
        /// already off, and locket is false, then ends. If locket stays true, it keeps polling
        /// indefinitely.
        /// </summary>
        IEnumerator CoroutineUnlockControlsWhenNeutral()
        {
            while (true)
            {
                if (this.axisNeutral == true || this.lockControls == false)
                {
                    if(this.locket == false)
                    {
                        this.lockControls = false;
                        if (this.coroutineUnlockControlsWhenNeutral != null)
                        {
                            this.StopCoroutine(this.coroutineUnlockControlsWhenNeutral);
                        }
                        break;
                    }
                }

                yield return null;
            }
        }

        /// <summary>
        /// Remote input never raises OnInput here. Because the counter is post-incremented, the
        /// first event shows 0.
        /// </summary>
        public void NewInputEvent()
        {
            if(this.OnInput != null && this.lastInputType != InputType.Remote)
            {
                this.OnInput();
                this.txtNewImput.text = (countNewInput++).ToString();
            }
        }

        /// <summary>
        /// The module setting is written only when it actually changes.
        /// </summary>
        public void AllowActivationOnMobileDevice(bool value)
        {
            if (this.inputModule.allowActivationOnMobileDevice != value)
            {
                this.inputModule.allowActivationOnMobileDevice = value;
            }
        }

        /// <summary>
        /// OnInputChange fires only when the type differs from the last one. The pad and tvOS
        /// settings below are applied on every call.
        /// </summary>
        public void ChangeInputType(InputType inputType)
        {
            if (inputType != this.lastInputType)
            {
                this.lastInputType = inputType;
                if(this.OnInputChange != null)
                {
                    this.OnInputChange();
                }
            }


            // Touch or Mouse on a non-tvOS device clears usePad. Every other type, and every type
            // on tvOS, sets usePad and enables the UI module on mobile.
            if(Tools.IsTvOS == false && (inputType == InputType.Touch || inputType == InputType.Mouse))
            {
                SharedData.usePad = false;
            }
            else
            {
                SharedData.usePad = true;
                this.AllowActivationOnMobileDevice(true);
            }


            if(Tools.IsTvOS == true)
            {
                this.inputModule.MoveOneElementPerAxisPress = false;
            }
        }

        /// <summary>
        /// Does nothing while loading. A running rumble coroutine is replaced rather than
        /// overlapped.
        /// </summary>
        public void Vibrate(Vibrate vibrationType, Directions dir = Directions.NONE, int amount = 1, float vibrationTime = 0.15f)
        {
            if (SharedData.loading == true)
                return;

            if (this.coroutineVibrate != null)
            {
                this.StopCoroutine(this.coroutineVibrate);
            }

            this.coroutineVibrate = this.StartCoroutine(this.CoroutineVibrate(vibrationType, dir, amount, vibrationTime));

            // DOKill(true) completes the previous camera tweens, so the camera snaps to their end
            // state before a new shake starts.
            if (DOTween.IsTweening("camera")) {
                SharedData.gameplay.camHandler.cam.DOKill(true);  
            }
            // Shake strength is half the vibration power. For example, Strong gives 1 × 0.5 = 0.5,
            // with a vibrato of 500 and a randomness of 360.
            SharedData.gameplay.camHandler.cam.DOShakePosition(vibrationTime, this.VibrationPower(vibrationType) * 0.5f, 500, 360).SetId("camera");
        }

        /// <summary>
        /// Maps a strength to a motor level in 0..1. Any value not listed keeps 0.5. Random yields
        /// Random.value + 0.1 clamped, so it ranges from 0.1 to 1.
        /// </summary>
        public float VibrationPower(Vibrate vibrationType)
        {
            float vibrationPower = 0.5f;
            switch (vibrationType)
            {
                case global::Vibrate.Small:
                    vibrationPower = 0.3f;
                    break;
                case global::Vibrate.Medium:
                    vibrationPower = 0.6f;
                    break;
                case global::Vibrate.Strong:
                    vibrationPower = 1f;
                    break;
                case global::Vibrate.Random:
                    vibrationPower = Mathf.Clamp(UnityEngine.Random.value + 0.1f, 0f, 1f);
                    break;
            }
            return vibrationPower;
        }

        /// <summary>
        /// Repeats amount times. Joysticks are handled one after another. Those without vibration
        /// support trigger Handheld.Vibrate with no wait, while supported ones rumble for
        /// vibrationTime, stop, then pause for 0.1 s. With no joysticks or an amount of 0, nothing
        /// vibrates.
        /// </summary>
        public IEnumerator CoroutineVibrate(Vibrate vibrationType, Directions dir = Directions.NONE, int amount = 1, float vibrationTime = 0.15f)
        {
            int i = 0;
            while (i < amount)
            {
                foreach (Joystick j in this.rewiredInput.controllers.Joysticks)
                {
                    if (j.supportsVibration == false)
                    {
                        Handheld.Vibrate();
                    }
                    else
                    {
                        float vibrationPower = VibrationPower(vibrationType);
                        switch (dir)
                        {
                            // Side directions drive a single motor at 1.3× power, clamped. For
                            // example, Medium gives 0.6 × 1.3 = 0.78 and Strong gives 1.3, clamped
                            // to 1. Up and down split the power 70/30 between the two motors.
                            case Directions.RIGHT:
                                j.SetVibration(0f, Mathf.Clamp(vibrationPower * 1.3f, 0f, 1f));
                                break;
                            case Directions.LEFT:
                                j.SetVibration(Mathf.Clamp(vibrationPower * 1.3f, 0f, 1f), 0f);
                                break;
                            case Directions.UP:
                                j.SetVibration(vibrationPower * 0.7f, vibrationPower * 0.3f);
                                break;
                            case Directions.DOWN:
                                j.SetVibration(vibrationPower * 0.3f, vibrationPower * 0.7f);
                                break;
                            default:
                                j.SetVibration(vibrationPower, vibrationPower);
                                break;
                        }

                        yield return new WaitForSeconds(vibrationTime);

                        j.SetVibration(0, 0);

                        yield return new WaitForSeconds(0.1f);
                    }
                }
                i++;
            }

            yield return null;
        }

        /// <summary>
        /// Each branch disables the other category before enabling its own, so only one set of maps
        /// is active. Any mode other than Menu counts as Gameplay.
        /// </summary>
        public void PlayerMenu(InputsMode mode)
        {
            if (mode == InputsMode.Menu)
            {
                this.inputsMode = InputsMode.Menu;
                this.rewiredInput.controllers.maps.SetMapsEnabled(false, "Gameplay");
                this.rewiredInput.controllers.maps.SetMapsEnabled(true, "MenuGame");
            }
            else
            {
                this.inputsMode = InputsMode.Gameplay;
                this.rewiredInput.controllers.maps.SetMapsEnabled(false, "MenuGame");
                this.rewiredInput.controllers.maps.SetMapsEnabled(true, "Gameplay");
            }
        }

        /// <summary>
        /// Growth stops once the timer reaches hitFrequency, though it can overshoot by up to one
        /// fixed step. With a hitFrequency of 0 it never grows, and the check in CheckNextMove
        /// still passes.
        /// </summary>
        void FixedUpdate()
        {
            if (this.inputTimer < this.hitFrequency)
            {
                this.inputTimer += Time.fixedDeltaTime;
            }
        }

        /// <summary>
        /// Consumes at most one queued direction per call. The queue is left untouched while the
        /// game is disabled or the player is still moving.
        /// </summary>
        public void CheckNextMove()
        {
            this.newMove = false;
            if (SharedData.isEnabled == false) return;
            if (SharedData.player.isMoving == true) return;

            // This works through SharedData.inputs rather than this instance. A pathfind target
            // stays set until StopPathfind runs, which PathFind does through StopMove once a route
            // is found.
            if (SharedData.inputs.pathfind == true)
            {
                SharedData.inputs.InternalMoveWithPathFind(SharedData.inputs.pathfindTo);
            }


            if (this.directions.Count != 0)
            {
                // The direction is dequeued even when the lock or timer blocks the move, so a
                // blocked step is dropped and not retried.
                this.dir = this.directions.Dequeue();

                if (lockControls == false && this.inputTimer >= this.hitFrequency)
                {
                    this.gameplay.MovingPlayer(this.GetDirectionVector(this.dir), this.dir);
                }


                // When a push changes direction, MoveCommand is sent with false and again with
                // true 0.2 s later. The lambda reads the dir field when it fires, not when it is
                // scheduled.
                if (this.dir != previousDir && SharedData.player.isMoving == false && SharedData.player.isPushing == true)
                {
                    SharedData.player.MoveCommand(this.dir,false);
                    Tools.Delay(0.2f,()=>
                    {
                        SharedData.player.MoveCommand(this.dir, true);
                    });
                }


                previousDir = this.dir;
            }
        }

        public void ChangeInputModuleSource(string horizontalAxis, string verticalAxis)
        {
        }

        /// <summary>
        /// Returns the point where the screen ray meets the floor plane, or Vector3.zero when the
        /// ray never meets the plane, for example when it points away from it.
        /// </summary>
        public Vector3 FloorPos(Vector2 pos)
        {
            Ray ray = Camera.main.ScreenPointToRay(pos);
            float rayDistance;
            if (this.plane.Raycast(ray, out rayDistance))
            {
                return ray.GetPoint(rayDistance);
            }
            return Vector3.zero;
        }

        /// <summary>
        /// Returns the transform position of the first collider on MovableMask under the screen
        /// point, or Vector3.zero when nothing is hit.
        /// </summary>
        public Vector3 ReturnBlocks(Vector2 pos)
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(pos);
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, this.MovableMask))
            {
                return hit.collider.gameObject.transform.position;
            }

            return Vector3.zero;
        }

        /// <summary>
        /// Converts the world point to grid coordinates. On this grid, UP means a smaller y, as the
        /// strict direction test and AvailablePositions show.
        /// </summary>
        void InternalMoveWithPathFind(Vector3 pos)
        {
            Vector2 hitPosition = SharedData.origin.ToCoordinate(pos);
            BlockData hitBlock = this.worldManager.getTileWithPadding(hitPosition);
            MainPlayer player = SharedData.player;

            // Empty cells, walkable tiles and tiles in group -1 are treated as plain destinations.
            // The route goes to the tapped cell, or to the nearest reachable cell when the tapped
            // cell cannot be reached.
            if (hitBlock == null || hitBlock.walkable == true || hitBlock.group == -1)
            {

                if (pathfindShowVisualTrail == true)
                {
                    this.tapIndicator.transform.localPosition = new Vector3(pos.x, 0.2F, pos.z);
                    this.tapIndicator.Emit(1);
                }

                Vector3 lastPoint = PathFind(SharedData.player.position,hitPosition);

                if (pathfindShowVisualTrail == true && lastPoint != Vector3.zero)
                {
                    this.tapDotIndicator.transform.localPosition = new Vector3(lastPoint.x, 0.5f, lastPoint.z);
                    this.tapDotIndicator.Emit(1);
                }
            }
            else if (hitBlock.walkable == false)
            {
                // A distance under 1.5 admits the four orthogonal neighbours at distance 1 and
                // also the diagonals at about 1.414. The strict direction test then turns a
                // diagonal into NONE, so only a block directly beside the player is pushed in one
                // step.
                float distToBlock = Vector2.Distance(player.position, hitPosition);
                Directions dir = this.GetDirectionFromVector2(player.position, hitPosition, true);
                if (distToBlock < 1.5f && dir != Directions.NONE && hitBlock.CanMove(dir) && SharedData.gameplay.CanMoveBlocks(hitBlock, GetDirectionVector(dir),false))
                {
                    this.directions.Enqueue(dir);
                    this.newMove = true;
                }
                else
                {
                    // Loose direction, used when the block is not directly pushable. Diagonal
                    // offsets resolve to vertical directions.
                    dir = this.GetDirectionFromVector2(player.position, hitPosition);

                    if (dir == Directions.NONE)
                    {
                        return;
                    }

                    BlockData blockR = this.worldManager.getTileWithPadding(new Vector2(player.position.x + 1, player.position.y));
                    BlockData blockL = this.worldManager.getTileWithPadding(new Vector2(player.position.x - 1, player.position.y));
                    BlockData blockU = this.worldManager.getTileWithPadding(new Vector2(player.position.x, player.position.y - 1));
                    BlockData blockD = this.worldManager.getTileWithPadding(new Vector2(player.position.x, player.position.y + 1));

                    
                    // Requires that the hit block can move in dir and that the player's neighbour
                    // in that same direction is a non-walkable block of the hit block's group. In
                    // that case the player walks to a free side of the hit block.
                    if(hitBlock.CanMove(dir) && ((blockR != null && !blockR.walkable && dir == Directions.RIGHT && blockR.group == hitBlock.group) || (blockL != null && !blockL.walkable && dir == Directions.LEFT && blockL.group == hitBlock.group) || (blockU != null && !blockU.walkable && dir == Directions.UP && blockU.group == hitBlock.group) || (blockD != null && !blockD.walkable && dir == Directions.DOWN && blockD.group == hitBlock.group)))
                    {
                        // With shortest=false, this returns the first free side, checked in the
                        // order right, left, up, down, that has a non-empty path. It returns the
                        // player position when there is none, in which case the push is queued
                        // directly.
                        Vector2 closestPos = this.ClosestDestination(player.position, hitBlock);
                        if (closestPos != player.position)
                        {
                            PathFind(player.position, closestPos);
                        }
                        else
                        {
                            directions.Enqueue(dir);
                        }
                    }
                    else
                    {
                        // Otherwise the target becomes a free side of the block or of its group.
                        // See BestClosestDestination.
                        hitPosition = BestClosestDestination(player.position, hitBlock);
                        this.PathFind(player.position, hitPosition);
                    }
                }

            }
        }

        public Vector3 PathFind(Vector2 hitPosition)
        {
            return PathFind(SharedData.player.position, hitPosition);
        }

        public Vector2[] ar;

        /// <summary>
        /// Queues the route returned by GetPath and returns the world position of its last step. It
        /// returns Vector3.zero when the trail is off, the path is empty or GetPath gives null.
        /// GoToEnd=false makes GetPath return a route to the nearest cell reached, even when the
        /// target cannot be reached.
        /// </summary>
        public Vector3 PathFind(Vector2 startPos, Vector2 hitPosition, bool clear = true)
        {

            List<int> path = GetPath(startPos, hitPosition, false);

            if (path == null)
            {
                return Vector3.zero;
            }


            // Clearing here also resets the pathfind flag through StopMove.
            if (clear == true)
            {
                StopMove();
            }

            Vector2 lastPos = startPos;
            Sequence move = null;
            // The trail marker is reset to the start, and any previous indicator sequence is
            // killed by id before a new one is built.
            if (this.pathfindShowVisualTrail == true)
            {
                this.pathIndicator.transform.localPosition = SharedData.origin.ToWorld(lastPos);
                this.pathIndicator.GetComponent<Trail>().ClearSystem(true);
                DOTween.Kill("MoveIndicator");
                move = DOTween.Sequence().SetId("MoveIndicator");
            }

            Vector3 lastPoint = Vector3.zero;
            for (int i = 0; i < path.Count; i++)
            {
                // Path entries are indices into Gameplay.Dirs, cast directly to Directions. The
                // order of Gameplay.Dirs must therefore match the values of the Directions enum.
                this.directions.Enqueue((Directions)path[i]);

                if (this.pathfindShowVisualTrail == true)
                {
                    Vector2 dirVector = GetDirectionVector((Directions)path[i]);
                    // GetDirectionVector treats UP as +y, while grid y grows downward, so y is
                    // negated. For example, UP from grid (3,4) leads to (3,3).
                    dirVector.y = -dirVector.y;
                    lastPos += dirVector;

                    Vector3 finalMovePos = SharedData.origin.ToWorld(lastPos.x, lastPos.y, 0.5F);
                    // Each step adds a 0.05 s tween to the sequence, so the marker crosses the
                    // route one cell at a time.
                    move.Append(this.pathIndicator.transform.DOMove(finalMovePos, 0.05f, false));

                    lastPoint = finalMovePos;
                }
            }

            // Set even when the path is empty.
            this.newMove = true;

            return lastPoint;
        }

        /// <summary>
        /// True only when GetPath reaches the exact target cell and that cell differs from the
        /// start, which would otherwise give an empty list.
        /// </summary>
        public bool IsValidPath(Vector2 startPos, Vector2 hitPosition)
        {
            List<int> path = GetPath(startPos, hitPosition, true);
            return (path != null && path.Count > 0);
        }

        /// <summary>
        /// Breadth-first search over the grid, starting at the truncated start cell. It returns one
        /// direction index per step, or null when GoToEnd is set and the exact target was not
        /// reached.
        /// </summary>
        public List<int> GetPath(Vector2 startPos, Vector2 hitPosition, bool GoToEnd = false)
        {
            BlockData hitBlock = this.worldManager.getTileWithPadding(hitPosition);

            HashSet<int> nodesVisited = new HashSet<int>();
            Queue<PathNode> queue = new Queue<PathNode>(1);

            queue.Enqueue(new PathNode((int)startPos.x, (int)startPos.y, -1, null));
            PathNode closestNode = null;
            float closestDist = float.MaxValue;
            bool foundPath = false;

            while (queue.Count != 0)
            {
                PathNode check = queue.Dequeue();

                // The visited key is x + y × 1000. Keys stay unique only while the grid width is
                // below 1000. Cells are marked visited when dequeued, not when enqueued.
                int pos = check.x + check.y * 1000;
                nodesVisited.Add(pos);
                if (check.x == (int)hitPosition.x && check.y == (int)hitPosition.y)
                {
                    closestNode = check;
                    foundPath = true;
                    break;
                }
                else
                {
                    // Tracks the dequeued cell nearest the target by squared distance. On a tie,
                    // the cell dequeued first is kept, which is one of the fewest steps away.
                    float dist = Vector2.SqrMagnitude(new Vector2(check.x - hitPosition.x, check.y - hitPosition.y));
                    if (dist < closestDist)
                    {
                        closestNode = check;
                        closestDist = dist;
                    }

                    // Once more than 100 nodes are pending, the search stops and the result falls
                    // back to the closest node found so far.
                    if (queue.Count > 100)
                    {
                        break;
                    }

                    for (int i = 0; i < Gameplay.Dirs.Length; i++)
                    {
                        int _x = check.x + (int)Gameplay.Dirs[i].x;

                        // y is subtracted because grid y grows downward while Gameplay.Dirs uses
                        // upward y.
                        int _y = check.y - (int)Gameplay.Dirs[i].y;

                        int posNew = _x + _y * 1000;

                        if (nodesVisited.Contains(posNew))
                        {
                            continue;
                        }

                        hitBlock = this.worldManager.getNonWalkableTile(_x, _y);

                        // Out-of-bounds cells are skipped. In-bounds cells are kept if they have
                        // no non-walkable tile or the tile is walkable.
                        if (_x < 0 || _x >= SharedData.width || _y < 0 || _y >= SharedData.height)
                        {
                            continue;
                        }
                        else if (hitBlock == null || hitBlock.walkable == true)
                        {
                            PathNode newNode = new PathNode(_x, _y, i, check);

                            // Contains uses PathNode equality, which compares coordinates only.
                            // This stops a cell that is already pending from being queued twice.
                            if (queue.Contains(newNode))
                            {
                                continue;
                            }

                            queue.Enqueue(newNode);
                        }
                    }
                }
            }

            // The start node is always dequeued first, so closestNode is set whenever the loop has
            // run at least once.
            if (closestNode != null)
            {
                if ((GoToEnd == true && foundPath == true) || GoToEnd == false)
                {
                    PathNode closestCopy = closestNode;

                    List<int> pathList = new List<int>();

                    while (closestCopy != null)
                    {
                        // Walks parent links back to the start, then reverses the list. For
                        // example, start (2,2) to (4,2) collects [d, d, -1], which becomes [-1, d,
                        // d] and then [d, d]. RemoveAt drops the start node's -1.
                        pathList.Add(closestCopy.dir);
                        closestCopy = closestCopy.lastNode;
                    }

                    pathList.Reverse();

                    pathList.RemoveAt(0);
                    return pathList;
                }
            }

            return null;
        }

        /// <summary>
        /// Lists the free cells beside a block, checked in the order right, left, up, down. Each is
        /// added only when the block's matching side flag is set and that cell is empty or
        /// walkable. Up is y-1 on this grid.
        /// </summary>
        public List<Vector2> AvailablePositions(BlockData block)
        {
            List<Vector2> availablePositions = new List<Vector2>();
            BlockData blockR = this.worldManager.getTile(new Vector2(block.x + 1, block.y));
            BlockData blockL = this.worldManager.getTile(new Vector2(block.x - 1, block.y));
            BlockData blockU = this.worldManager.getTile(new Vector2(block.x, block.y - 1));
            BlockData blockD = this.worldManager.getTile(new Vector2(block.x, block.y + 1));

            if (block.right == true)
            {
                if (blockR == null || blockR.walkable == true)
                {
                    availablePositions.Add(new Vector2(block.x + 1, block.y));
                }
            }

            if (block.left == true)
            {
                if (blockL == null || blockL.walkable == true)
                {
                    availablePositions.Add(new Vector2(block.x - 1, block.y));
                }
            }

            if (block.up == true)
            {
                if (blockU == null || blockU.walkable == true)
                {
                    availablePositions.Add(new Vector2(block.x, block.y - 1));
                }
            }

            if (block.down == true)
            {
                if (blockD == null || blockD.walkable == true)
                {
                    availablePositions.Add(new Vector2(block.x, block.y + 1));
                }
            }

            return availablePositions;
        }

        /// <summary>
        /// Every candidate path starts at the player's position, and pos is used only as the
        /// fallback. With shortest=false, the first side with a non-empty path wins. Otherwise the
        /// fewest steps win, and on a tie the earlier side is kept. A result of exactly (0,0)
        /// counts as no result and returns pos.
        /// </summary>
        public Vector2 ClosestDestination(Vector2 pos, BlockData block, bool shortest = false)
        {
            List<Vector2> positions = AvailablePositions(block);

            int pathSize = 1000;
            Vector2 bestPos = Vector2.zero;

            MainPlayer player = SharedData.player;

            foreach (Vector2 _pos in positions)
            {
                List<int> path = GetPath(player.position, _pos, true);

                if(path == null)
                {
                    continue;
                }

                if (path.Count > 0 && shortest == false)
                {
                    return _pos;
                }
                else if (path.Count > 0 && path.Count < pathSize)
                {
                    pathSize = path.Count;
                    bestPos = _pos;
                }
            }

            if(bestPos != Vector2.zero)
            {
                return bestPos;
            }

            return pos;
        }

        /// <summary>
        /// Group -1 uses only this block's own sides. Otherwise its own sides are tried first.
        /// Failing that, the free sides of every block in the same group are collected,
        /// deduplicated and tried in level order. The block's own cell is the last resort, which
        /// GetPath approaches as closely as it can.
        /// </summary>
        public Vector2 BestClosestDestination(Vector2 pos, BlockData block)
        {
            Vector2 bestPos = block.position;
            List<Vector2> adjacentBlockPositions = new List<Vector2>();

            if (block.group == -1)
            {
                return ClosestDestination(pos, block,true);
            }

            Vector2 closePos = ClosestDestination(pos, block,true);
            if (closePos != pos)
            {
                return closePos;
            }

            for (int i = 0; i < this.worldManager.level.blocks.Count; i++)
            {
                BlockData checkee = this.worldManager.level.blocks[i];
                if (checkee.group == block.group)
                {
                    List<Vector2> checkeActualPositions = AvailablePositions(checkee);
                    adjacentBlockPositions = adjacentBlockPositions.Concat(checkeActualPositions).ToList();
                }
            }

            adjacentBlockPositions = adjacentBlockPositions.Distinct().ToList();

            // Stores the candidate list in the public ar field.
            ar = adjacentBlockPositions.ToArray();

            MainPlayer player = SharedData.player;
            foreach (Vector2 checkPos in adjacentBlockPositions)
            {
                if (IsValidPath(player.position, checkPos))
                {
                    return checkPos;
                }
            }

            return bestPos;
        }

        public bool isOpositeDirection(Directions _dirA, Directions _dirB)
        {
            if (_dirA == Directions.DOWN && _dirB == Directions.UP)
                return true;
            if (_dirA == Directions.UP && _dirB == Directions.DOWN)
                return true;
            if (_dirA == Directions.LEFT && _dirB == Directions.RIGHT)
                return true;
            if (_dirA == Directions.RIGHT && _dirB == Directions.LEFT)
                return true;
            return false;
        }

        /// <summary>
        /// Angle in degrees for each direction. RIGHT and NONE both give 0.
        /// </summary>
        public int GetRotation(Directions _dir)
        {
            if (_dir == Directions.DOWN)
                return 90;
            if (_dir == Directions.UP)
                return -90;
            if (_dir == Directions.LEFT)
                return 180;
            if (_dir == Directions.RIGHT)
                return 0;
            return 0;
        }

        /// <summary>
        /// Unit vectors with y pointing up. NONE gives zero. Callers working on the grid negate y.
        /// </summary>
        public Vector2 GetDirectionVector(Directions dir)
        {
            if (dir == Directions.UP)
            {
                return new Vector2(0, 1);
            }
            if (dir == Directions.DOWN)
            {
                return new Vector2(0, -1);
            }
            if (dir == Directions.LEFT)
            {
                return new Vector2(-1, 0);
            }
            if (dir == Directions.RIGHT)
            {
                return new Vector2(1, 0);
            }
            return new Vector2(0, 0);
        }

        /// <summary>
        /// Only exact axis-aligned vectors map to a direction. A diagonal or zero vector gives
        /// NONE.
        /// </summary>
        public Directions GetDirectionFromVector2(Vector2 vector2)
        {
            if (vector2.x == 0 && vector2.y > 0)
            {
                return Directions.UP;
            }
            if (vector2.x == 0 && vector2.y < 0)
            {
                return Directions.DOWN;
            }
            if (vector2.x < 0 && vector2.y == 0)
            {
                return Directions.LEFT;
            }
            if (vector2.x > 0 && vector2.y == 0)
            {
                return Directions.RIGHT;
            }

            return Directions.NONE;
        }

        public Directions GetDirectionFromVector2(Vector2 from, Vector2 to)
        {
            return GetDirectionFromVector2(from, to, false);
        }

        /// <summary>
        /// Works in grid space, where y grows downward, so a negative y difference means UP. Equal
        /// points divide zero by zero, and the resulting NaN fails every comparison, giving NONE.
        /// </summary>
        public Directions GetDirectionFromVector2(Vector2 from, Vector2 to, bool strict)
        {
            Vector2 difference = (to - from);
            float size = difference.magnitude;

            Vector2 angle = (difference / size);
            // Strict mode accepts only pure axis offsets. For example, (0,-3)/3 gives (0,-1),
            // which is UP, while a diagonal normalises to about 0.707 and matches nothing.
            if (strict == true)
            {
                if (angle.x == 0f && angle.y == -1f)
                {
                    return Directions.UP;
                }

                if (angle.x == 1f && angle.y == 0f)
                {
                    return Directions.RIGHT;
                }

                if (angle.x == 0f && angle.y == 1f)
                {
                    return Directions.DOWN;
                }

                if (angle.x == -1f && angle.y == 0f)
                {
                    return Directions.LEFT;
                }
            }
            else
            {
                // The horizontal tests come first and require |y| ≤ 0.5, so exact diagonals fall
                // through to the vertical tests. For example, (1,1) normalises to (0.707,0.707)
                // and gives DOWN.
                if (angle.x >= 0.5f && angle.y >= -0.5f && angle.y <= 0.5f)
                {
                    return Directions.RIGHT;
                }

                if (angle.x <= -0.5f && angle.y >= -0.5f && angle.y <= 0.5f)
                {
                    return Directions.LEFT;
                }

                if (angle.y > 0.5f)
                {
                    return Directions.DOWN;
                }

                if (angle.y < -0.5f)
                {
                    return Directions.UP;
                }
            }

            return Directions.NONE;
        }

        /// <summary>
        /// Returns which of four quarter-turn sectors, each starting at -3π/4, the angle falls in.
        /// Angles above 3π/4 wrap to 0. For example, (1,0) has angle 0 and passes two boundaries,
        /// giving 2, while (-1,0) has angle π and gives 0.
        /// </summary>
        public int GetDirection(float x, float y)
        {
            float step = (float)(Math.PI / 2);
            float angle = Mathf.Atan2(y, x);
            float stepCount = -(float)Math.PI + step / 2f;
            int i = 0;

            while (angle > stepCount)
            {
                i++;
                if (i > 3)
                    return 0;

                stepCount += step;
            }

            return i;
        }
    }

    /// <summary>
    /// Search node for GetPath. Equality and the hash use only x and y, ignoring dir and the
    /// parent, so queue.Contains detects a cell already pending by any route.
    /// </summary>
    class PathNode : IEquatable<PathNode>
    {
        public int x;
        public int y;
        /// <summary>
        /// Index into Gameplay.Dirs of the step that reached this node. It is -1 for the start
        /// node.
        /// </summary>
        public int dir;
        /// <summary>
        /// Parent node. GetPath follows these links from the end back to the start to rebuild the
        /// route.
        /// </summary>
        public PathNode lastNode;

        public PathNode(int x, int y, int dir, PathNode last)
        {
            this.x = x;
            this.y = y;
            this.dir = dir;
            this.lastNode = last;
        }

        public bool Equals(PathNode b)
        {
            return (this.x == b.x && this.y == b.y);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as PathNode);
        }

        public override int GetHashCode()
        {
            // Combines only x and y, which keeps the hash consistent with Equals.
            int hash = 13;
            hash = (hash * 7) + x.GetHashCode();
            hash = (hash * 7) + y.GetHashCode();
            return hash;
        }

        public static bool operator ==(PathNode a, PathNode b)
        {
            // If both are null, or both are same instance, return true.
            if (System.Object.ReferenceEquals(a, b))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            // Return true if the fields match:
            return a.Equals(b);
        }

        public static bool operator !=(PathNode a, PathNode b)
        {
            return !(a == b);
        }
    }
}
