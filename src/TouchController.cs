/*
 * Turns EasyTouch gestures into player movement, either as direction steps from swipes or as
 * pathfinding toward a touched floor cell. Handlers are attached in OnEnable and removed on
 * disable or destroy, and neither step happens on tvOS. A swipe sends up to ten moves per
 * direction and remembers a blocked direction, so swiping into a non-walkable tile turns the
 * player instead of pushing unless push mode is on. A long tap on a non-wall cell starts a drag
 * that pathfinds under the finger; swipe end or long-tap end clears the drag state, and simple
 * taps either tap the player or pathfind to the tapped cell.
 */
using  System.Collections.Generic;
using  UnityEngine;
using Ixmefen.Inputs;
using Ixmefen.Utils;
using DarkTonic.MasterAudio;

public class TouchController : MonoBehaviour {

    private InputsController inputs;
    /// <summary>
    /// Increments at each swipe end while the game is enabled and resets to 0 on a simple tap that
    /// reaches pathfinding.
    /// </summary>
    public int CountSwipe;

    public GameObject dragView;
    Vector2 currentCoords;
    Vector2 currentCoordsDrag = Vector2.zero;
    public bool isDragValid;
    /// <summary>
    /// drag is set by DetectDrag and cleared by clearDrag; pushMode decides whether a swipe into a
    /// non-walkable tile keeps its moves or is turned into a facing change.
    /// </summary>
    bool drag, lockDir, pushMode;
    /// <summary>
    /// Last swipe direction whose next tile was non-walkable, or NONE; resting the finger in that
    /// direction turns push mode back on.
    /// </summary>
    Directions blockedDirection = Directions.NONE;
    float dragProximity = 0.8f;
    /// <summary>
    /// Cell where the drag last issued a pathfind; later touch cells are compared against it.
    /// </summary>
    Vector2 tmpCoordsStart;
    public float dist;
    public Vector2 prevDistPos = Vector2.zero;

    public List<Vector2> dragPosList = new List<Vector2>();
    public Directions prevDir;
    public Directions lastDir;
    public bool cancelTap;

    public GameObject markeurGroup;
    public GameObject markeur;

    public bool lockClearOn;
    public float lockClearTime;

    /// <summary>
    /// Moves sent for the current swipe direction; On_Swipe caps it at 10 and resets it on
    /// direction changes and at swipe start.
    /// </summary>
    public int directionsSent;
    /// <summary>
    /// Screen position the finger was last recorded at; it only advances after a move of at least
    /// 0.5 cm, so small motions add up against a fixed anchor.
    /// </summary>
    public Vector2 lastTouchPosition;

    void Start()
    {
      inputs = GetComponent<InputsController>();
      dragView.Enabled(false);
     }

    void OnEnable() 
    {
      if (Tools.IsTvOS)
        return;
        EasyTouch.On_LongTapStart += On_LongTapStart;
        EasyTouch.On_LongTapEnd += On_LongTapEnd;
        EasyTouch.On_SimpleTap += On_SimpleTap;
        EasyTouch.On_SwipeStart += On_SwipeStart;
        EasyTouch.On_Swipe += On_Swipe;
        EasyTouch.On_SwipeEnd += On_SwipeEnd;
        EasyTouch.On_TouchUp += On_CancelTap;
        // True only when Tools reports a device diagonal above 6.
        isDragValid = Tools.GetDeviceDiagonal() > 6d;
    }

    void OnDisable()
    {      
      UnsubscribeEvent();
    }

    void OnDestroy()
    {      
      UnsubscribeEvent();
    }

    void UnsubscribeEvent()
    {
      if (Tools.IsTvOS)
        return;
        EasyTouch.On_LongTapStart -= On_LongTapStart;
        EasyTouch.On_LongTapEnd -= On_LongTapEnd;
        EasyTouch.On_SimpleTap -= On_SimpleTap;
        EasyTouch.On_SwipeStart -= On_SwipeStart;
        EasyTouch.On_Swipe -= On_Swipe;
        EasyTouch.On_SwipeEnd -= On_SwipeEnd;
        EasyTouch.On_TouchUp -= On_CancelTap;
    }

    /// <summary>
    /// No Unity touches means the gesture was not a touch, so Mouse is reported. hasTouch is set on
    /// any gesture, and NewInputEvent runs on every call.
    /// </summary>
    void SetInputTypeSource()
    {
        if( Input.touchCount > 0 )
        {
          inputs.ChangeInputType( InputType.Touch );
                }
        else
        {
            inputs.ChangeInputType( InputType.Mouse );
        }
        if (!SharedData.hasTouch)
          SharedData.hasTouch = true;


        inputs.NewInputEvent();
    }

    /// <summary>
    /// Stops undo and refreshes the input source; NewInputEvent runs both inside SetInputTypeSource
    /// and after it.
    /// </summary>
    public void CancelRewind()
    {
      inputs.gameplay.StopUndoMove();
          SetInputTypeSource();
     inputs.NewInputEvent();
    }

    /// <summary>
    /// Single-finger swipes only, and nothing happens while LockControls(false) reports a lock.
    /// Push mode starts on and the move counter starts at 0 for the new swipe.
    /// </summary>
    void On_SwipeStart( Gesture gesture )
    {
        if( gesture.touchCount > 1 )
            return;

        if ( inputs.LockControls(false) )
            return;

        //if be lock the controls recall us lock again
        inputs.AllowActivationOnMobileDevice(false);

        SetInputTypeSource();
        lastTouchPosition = gesture.startPosition;

        pushMode = true;
        directionsSent = 0;
        lockClearOn = false;
    }

    /// <summary>
    /// Converts the screen position to a floor world position and then to a grid cell. A non-wall
    /// cell shows the drag view on that cell, pathfinds there at once and returns true; a wall
    /// hides the view and returns false.
    /// </summary>
    private bool DetectDrag(Gesture gesture)
    {
        var touchWorldPos = inputs.FloorPos(gesture.position);
        var touchPos = SharedData.origin.ToCoordinate(touchWorldPos);

        if ( SharedData.worldManager.isWall( (int)touchPos.x , (int)touchPos.y ) == false )
        {
            prevDistPos = tmpCoordsStart;
            dragPosList = new List<Vector2>();
            dragView.Enabled(true);
            dragView.transform.localPosition  = SharedData.origin.ToWorld(touchPos.x, touchPos.y, 0);

            SharedData.inputs.MovePathfind(  touchWorldPos, false );
            drag = true;
        }else
        {
            dragView.Enabled(false);
            drag = false;
        }

        return drag;

    }

    void On_Swipe( Gesture gesture )
    {
        if ( !SharedData.isEnabled )
            return;

        if ( inputs.LockControls(false) )
            return;

        cancelTap = true;

        var touchPos = inputs.FloorPos( gesture.position );
        var touchCoords = SharedData.origin.ToCoordinate(touchPos);

        if (drag)
        {
            // Squared distance in cells from the last pathfind cell; one cell away gives 1.0,
            // which exceeds 0.5 and issues a new pathfind from the finger's cell.
            dist = Vector2.SqrMagnitude(touchCoords - tmpCoordsStart );

            if (dist > 0.5f)
            {
                SharedData.inputs.MovePathfind( touchPos, false );
                tmpCoordsStart = touchCoords;
            }

            // Moves the drag view a fraction 5 * deltaTime of the remaining way each frame, about
            // 0.083 at 60 frames per second.
            dragView.transform.position = Vector3.Lerp(dragView.transform.position, SharedData.origin.ToWorld( touchCoords ), Time.deltaTime*5f);
        }
        else
        {

            Directions tmpDir = easyTouchDir( gesture.swipe );
            var delta = (lastTouchPosition - gesture.position);
            // A finger that moved under 0.5 cm is treated as resting. If the player has been
            // inactive over 0.25 the counter resets, push mode returns when the rest is in the
            // blocked direction, and nothing is sent; otherwise the previous direction is kept, so
            // slight jitter continues the same move.
            if ( Tools.GetCentimetersFromPixels( delta.magnitude ) < 0.5f )
            {

                if ( SharedData.player.innactiveTimer  > 0.25f)
                {
                    directionsSent = 0;
                    if ( blockedDirection == tmpDir )
                    {
                        pushMode = true;
                    }
                    return;
                }else
                {
                    tmpDir = prevDir;
                }
            }else//lasttouch
            {
                lastTouchPosition = gesture.position;
            }

            if ( tmpDir == Directions.NONE )
                return;

            // On a change of direction moving stops, and push mode is dropped only if moves were
            // already sent in the old direction.
            if ( prevDir != tmpDir )
            {
                inputs.StopMove();
                if ( directionsSent != 0)
                    pushMode = false;
                directionsSent =  0;
            }

            if ( directionsSent < 10 )
            {
                prevDir = tmpDir;
                    inputs.Move( tmpDir );
                    directionsSent++;
            }


        // More than one move in a direction other than the blocked one ends push mode.
        if ( directionsSent > 1 && blockedDirection != tmpDir )
            pushMode = false;


            //qualquer outro movimento nao indicado como blocked desativa pushmode
            if ( inputs.directions.Count > 0 )
            {
                // Checks the tile that the next queued move would enter, beside the player's
                // position.
                Vector2 distPos = inputs.GetDirectionVector( inputs.directions.Peek() );
                //checa qualquer blockdata que seja nao caminhavel
                BlockData block = SharedData.worldManager.getNonWalkableTile((int)(SharedData.player.position.x + distPos.x), (int)(SharedData.player.position.y - distPos.y));

                // Against a non-walkable tile without push mode, queued moves are cancelled and
                // the counter is reduced by one; a moving player only turns to face the direction,
                // while an idle one gets a MoveCommand and its facing is cleared.
                if ( block != null )
                {
                    blockedDirection = tmpDir;

                    if (!pushMode)
                    {
                        inputs.StopMove();

                        directionsSent--;

                        //se estiver em movimento apenas atualiza a direção
                        if ( SharedData.player.isMoving )
                        {
                            SharedData.player.faceDirection = tmpDir;
                        }else
                        {
                            SharedData.player.MoveCommand( tmpDir );
                            SharedData.player.faceDirection = Directions.NONE;
                        }
                    }
                }else//qualquer bloco invalido limpa a direção para apagar o sprite
                {
                    // A walkable tile clears the blocked direction and the facing sprite
                    // direction.
                    blockedDirection = Directions.NONE;
                    SharedData.player.faceDirection = Directions.NONE;
                }
            }
            currentCoords = touchCoords;
        }
    }

    /// <summary>
    /// Folds each diagonal into one axis: DownRight to DOWN, UpLeft to UP, DownLeft to LEFT and
    /// UpRight to RIGHT; any other value gives NONE.
    /// </summary>
    Directions easyTouchDir( EasyTouch.SwipeDirection tmpDir )
    {
        switch (tmpDir)
        {
            case EasyTouch.SwipeDirection.Down:
            case EasyTouch.SwipeDirection.DownRight:
                return Directions.DOWN;
            case EasyTouch.SwipeDirection.Up:
            case EasyTouch.SwipeDirection.UpLeft:
                return Directions.UP;
            case EasyTouch.SwipeDirection.Left:
            case EasyTouch.SwipeDirection.DownLeft:
                return Directions.LEFT;
            case EasyTouch.SwipeDirection.Right:
            case EasyTouch.SwipeDirection.UpRight:
                return Directions.RIGHT;
        }

        return Directions.NONE;
    }

    void On_CancelTap( Gesture gesture )
    {
        dragView.Enabled(false);
    }

    /// <summary>
    /// Re-locks controls, resets the swipe state and stops moving before reporting the swipe, so a
    /// drag's final moves below start from an empty move state.
    /// </summary>
    void On_SwipeEnd( Gesture gesture )
    {
        cancelTap = false;
        //relock controls
        inputs.LockControls(true);

        SetInputTypeSource();
        lastDir = prevDir;
        lockDir = false;
        prevDir = Directions.NONE;
        prevDistPos = Vector2.zero;
        blockedDirection = Directions.NONE;
        inputs.StopMove();

        SharedData.gameplay.EventInput( InputEvent.Swipe, SharedData.player.position );

        if (drag)
        {

            var touchPos = inputs.FloorPos( gesture.position );
            var touchCoords = SharedData.origin.ToCoordinate( touchPos );
            dist = Vector2.Distance( touchCoords, tmpCoordsStart );
            // With more than one recorded drag point, each step between consecutive points becomes
            // a move, with the vertical difference negated before GetDirection.
            if ( dragPosList.Count > 1 )
            {

                var lastPos = tmpCoordsStart;
                foreach ( var v in dragPosList )
                {
                    var distDir = v - lastPos;
                    inputs.Move((Directions)inputs.GetDirection(distDir.x, -distDir.y));
                    lastPos = v;
                }
            }else//we need make a fast start-end way
            {
                // Otherwise one move is sent in the swipe direction from the finger's cell: always
                // when the next cell has no tile or is walkable, and only if the block there can
                // move that way when it is not.
                var tmpDir = easyTouchDir( gesture.swipe  );
                var nextPos = touchCoords + inputs.GetDirectionVector(tmpDir);

                var block = SharedData.worldManager.getTile(nextPos);
                if ( block == null || block.walkable )//walkable pass throw
                {
                    inputs.StopMove();
                    inputs.Move( tmpDir );
                }else
                if ( block.CanMove(tmpDir) )
                {

                    inputs.StopMove();
                    if (tmpDir != Directions.NONE)
                    {
                      inputs.Move( tmpDir );
                    }
                }


            }
        }

        // Drag visuals are cleared before the isEnabled check, so they are removed even while the
        // game is disabled.
        clearDrag();

        if ( !SharedData.isEnabled )
            return;

        inputs.StopPathfind();
        CountSwipe++;
    }

    void clearDrag()
    {
        dragPosList = new List<Vector2>();
        Tools.RemoveChildren(markeurGroup);

        dragView.Enabled(false);
        drag = false;
    }

    /// <summary>
    /// Ignored for multi-touch or once a swipe is in progress; a long tap on a wall falls back to
    /// the swipe start setup.
    /// </summary>
    void On_LongTapStart( Gesture gesture )
    {
        if( gesture.touchCount > 1 )
            return;
        if ( cancelTap )
            return;
        if ( !DetectDrag(gesture) )//longtap..
        {
            On_SwipeStart( gesture );
        }
    }

    void On_LongTapEnd( Gesture gesture )
    {
        clearDrag();
    }

    /// <summary>
    /// The input source is refreshed before the lock check, and the tap event is reported before
    /// the player check, so both happen even when the tap causes no move.
    /// </summary>
    void On_SimpleTap( Gesture gesture )
    {


        if( gesture.touchCount > 1 )
            return;

        if ( cancelTap )
            return;

        SetInputTypeSource();

        if (inputs.LockControls(true))
            return;

        //if be lock the controls recall us lock again
        inputs.AllowActivationOnMobileDevice(false);


        var touchPos = inputs.FloorPos( gesture.position );
        var touchCoords = SharedData.origin.ToCoordinate( touchPos );
        SharedData.gameplay.EventInput(InputEvent.Tap, touchCoords);

        // A tap on the player's own cell goes to the player and skips pathfinding.
        if (touchCoords == SharedData.player.position)
        {
            SharedData.player.Tap();
            return;
        }


        if( drag )
        {
            return;
        }

        if ( !SharedData.isEnabled )
            return;

        CountSwipe = 0;

        var block = inputs.ReturnBlocks( gesture.position );

        if ( block == Vector3.zero )
        {
            block = inputs.FloorPos( gesture.position );
        }
        MasterAudio.PlaySoundAndForget("TapTap");
        // Pathfinds to the tapped floor position with the flag set to true, unlike the drag calls,
        // which pass false.
        inputs.MovePathfind( touchPos , true);

    }

}
