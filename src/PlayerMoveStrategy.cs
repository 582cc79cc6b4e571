/*
 * Turns press, drag and release input into ballistic jumps of the player, and limits jumps by the
 * kind of surface last touched. Events from MouseEvent, advanced in Update, reach onMouseDown,
 * onMouseMove and onMouseUp. A press starts the aim line, each move recomputes the launch velocity
 * and redraws the predicted arc, and release counts the jump and calls MakeMove, which applies
 * velocity on the next fixed update. SetState records collision states in CollisionsManager,
 * classifies each contact by its normal and resets the counters. isAllowedToJump and onMouseUp
 * read those counters together with lastTouchType.
 */
using Game;
using System;
using UnityEngine;

public class PlayerMoveStrategy : IMoveStrategy
{
    /// <summary>
    /// Number of jumps from walls on the same side. Touching the opposite side wall, or a
    /// bottom-type surface, or a ceiling resets sideJumps.
    /// </summary>
    private const int MaxSideJumps = 1;

    private enum ETouchType
    {
        UP_WALL,
        SIDE_WALL_LEFT,
        SIDE_WALL_RIGH,
        BOTTOM_WALL
    }

    private const float PRECISION = 0.1f;
    private const float MAX_TIME_TRACE = 1f;
    private const float TRACE_STEP = 0.05f;
    private const float ANGLE_LIMIT_HIGH = 40f;
    private const float ANGLE_LIMIT_LOW = 40f;

    protected IPathRenderer pathRender;
    protected CollisionsManager collisionsMgr = new CollisionsManager();
    private LineRenderer lineRenderer;
    private MouseEvent mouseEvent;

    protected int doneFlyClicks = 0;
    private int upJumps;
    private int sideJumps;

    protected PlayerScript player;

    public bool IsAllowedToMove { get; set; }

    public int MaxClicksInFly { get; set; }
    public OnMoveListener OnMoveListener { get; set; }

    private bool jumpCancelled;
    private bool mousePressed;

    private ECollisionState playerState;
    public float WayScaleFactor { get; set; }

    public float MaxForce { get; set; }
    public float ForceMultiplier { get; set; }

    private ETouchType lastTouchType;

    public PlayerMoveStrategy(PlayerScript player)
    {
        this.player = player;
        lineRenderer = player.GetComponent<LineRenderer>();
        Initialize();

        mouseEvent = new MouseEvent();
        mouseEvent.onMouseDownEvent += onMouseDown;
        mouseEvent.onMouseUpEvent += onMouseUp;
        mouseEvent.onMouseMoveEvent += onMouseMove;
    }

    virtual protected void Initialize()
    {
        pathRender = new LineRendererWithCount((int)Math.Ceiling(1f / TRACE_STEP));
    }

    /// <summary>
    /// The angle is Atan2(x, y) of the normal: degrees from straight up toward +x, in (-180, 180].
    /// (1, 0) gives 90 and SIDE_WALL_LEFT, (-1, 0) gives -90 and SIDE_WALL_RIGH, and (0, -1) gives
    /// 180 and UP_WALL. Every angle with magnitude up to 50, such as (0, 1) at 0 or (0.7, 0.7) at
    /// 45, stays BOTTOM_WALL. So does any angle with magnitude from 130 to 140.
    /// </summary>
    private ETouchType GetWallType(Vector2 normal)
    {
        ETouchType type = ETouchType.BOTTOM_WALL;
        float angle = Mathf.Atan2(normal.x, normal.y) * Mathf.Rad2Deg;
        if (angle < -ANGLE_LIMIT_LOW && angle > ANGLE_LIMIT_HIGH)
        {
            type = ETouchType.BOTTOM_WALL;
        }
        else if (angle > 50 && angle < 130)
        {
            type = ETouchType.SIDE_WALL_LEFT;
        }
        else if (angle > -130 && angle < -50)
        {
            type = ETouchType.SIDE_WALL_RIGH;
        }
        else if (Mathf.Abs(angle) > 140 && Mathf.Abs(angle) < 220)
        {
            type = ETouchType.UP_WALL;
        }
        return type;
    }

    /// <summary>
    /// Picks one tracked collision to classify. A wall-tagged one wins at once. Otherwise later
    /// matches overwrite earlier ones: a single-contact BOTTOM_WALL always matches, and a
    /// single-contact other type matches only if the entry before it was not BOTTOM_WALL. Floor
    /// then side keeps the floor; side then floor lets the floor overwrite. With no match, it
    /// returns null and leaves outState as passed.
    /// </summary>
    private Collision2D GetSuitableCollision(ref ECollisionState outState)
    {
        Collision2D col = null;
        ETouchType lastWallType = ETouchType.UP_WALL;
        foreach (var state in collisionsMgr)
        {
            ETouchType type = GetWallType(state.collision.contacts[0].normal);
            if (player.IsWallTag(state.collision.gameObject.tag))
            {
                col = state.collision;
                outState = state.state;
                break;
            }
            else if (state.collision.contacts.Length == 1 && type == ETouchType.BOTTOM_WALL)
            {
                col = state.collision;
                outState = state.state;
            }
            else if (state.collision.contacts.Length == 1 &&
                type != ETouchType.BOTTOM_WALL && lastWallType != ETouchType.BOTTOM_WALL)
            {
                col = state.collision;
                outState = state.state;
            }

            lastWallType = type;
        }

        return col;
    }

    /// <summary>
    /// True when any tracked collision is with a wall-tagged object. In that case SetState leaves
    /// doneFlyClicks alone on side and ceiling contacts.
    /// </summary>
    private bool IsCollidingToWallToo()
    {
        bool res = false;
        foreach (var state in collisionsMgr)
        {
            if (player.IsWallTag(state.collision.collider.gameObject.tag))
            {
                res = true;
                break;
            }
        }
        return res;
    }

    /// <summary>
    /// For a collision already tracked with a live state, the new report is stored unless the
    /// stored contact is BOTTOM_WALL and the new one is not. In that case the stored collision is
    /// kept, so a side reading does not replace a floor reading. Counters change only for
    /// single-contact collisions in ENTER or STAY. The state may be replaced by that of the
    /// collision GetSuitableCollision picks.
    /// </summary>
    virtual public void SetState(ECollisionState state, Collision2D collision)
    {
        if (collision != null)
        {
            CollisionState collisionState = collisionsMgr.GetCollisionState(collision);
            if (collisionState != null &&
                collisionState.state != ECollisionState.NOTHING)
            {
                ETouchType curCollisionTouch = GetWallType(collisionState.collision.contacts[0].normal);
                ETouchType newCollisionTouch = GetWallType(collision.contacts[0].normal);

                if (newCollisionTouch == ETouchType.BOTTOM_WALL ||
                        curCollisionTouch != ETouchType.BOTTOM_WALL)
                {
                    collisionsMgr.ReportCollision(collision, state);
                }
                else
                {
                    collision = collisionState.collision;
                }
            }
            else
            {
                collisionsMgr.ReportCollision(collision, state);
            }

            if (collision.contacts.Length == 1)
            {
                collision = GetSuitableCollision(ref state);

                if (state == ECollisionState.COLLISION_ENTER ||
                state == ECollisionState.COLLISION_STAY)
                {
                    ETouchType type;
                    // Wall-tagged objects count as BOTTOM_WALL, so touching one resets every
                    // counter.
                    if (player.IsWallTag(collision.collider.gameObject.tag))
                    {
                        type = ETouchType.BOTTOM_WALL;
                    }
                    else
                    {
                        type = GetWallType(collision.contacts[0].normal);
                    }

                    switch (type)
                    {
                        // Side contact. sideJumps resets only when coming from the opposite side,
                        // so alternating walls allow repeated jumps while one wall allows
                        // MaxSideJumps. doneFlyClicks is set to MaxClicksInFly; if a later
                        // BOTTOM_WALL reading arrives without a new ENTER, exactly one more jump
                        // is then allowed.
                        case ETouchType.SIDE_WALL_RIGH:
                            upJumps = 0;
                            if (lastTouchType == ETouchType.SIDE_WALL_LEFT)
                            {
                                sideJumps = 0;
                            }
                            if (!IsCollidingToWallToo())
                            {
                                doneFlyClicks = MaxClicksInFly;
                            }
                            break;
                        case ETouchType.SIDE_WALL_LEFT:
                            upJumps = 0;
                            if (lastTouchType == ETouchType.SIDE_WALL_RIGH)
                            {
                                sideJumps = 0;
                            }
                            if (!IsCollidingToWallToo())
                            {
                                doneFlyClicks = MaxClicksInFly;
                            }
                            break;
                        case ETouchType.UP_WALL:
                            sideJumps = 0;
                            if (!IsCollidingToWallToo())
                            {
                                doneFlyClicks = MaxClicksInFly;
                            }
                            break;
                        case ETouchType.BOTTOM_WALL:
                            sideJumps = 0;
                            upJumps = 0;
                            if (state == ECollisionState.COLLISION_ENTER)
                            {
                                doneFlyClicks = 0;
                            }
                            break;
                    }
                    lastTouchType = type;
                }
            }
        }

        playerState = state;

        // A new contact becomes STAY one physics step later. The callback re-enters SetState as
        // STAY only if no other state arrived in between.
        if (state == ECollisionState.COLLISION_ENTER)
        {
            player.GetFixedUpdate().ExecuteOnFixedUpdate(() =>
            {
                if (playerState == ECollisionState.COLLISION_ENTER)
                {
                    SetState(ECollisionState.COLLISION_STAY, collision);
                }
            });
        }
    }

    virtual public void Update()
    {
        mouseEvent.Update();

        if (mousePressed && pathRender.VertexCount > 1)
        {
            pathRender.SetPosition(0, player.rigidbody2D.position);
        }
    }

    /// <summary>
    /// Allows a jump based on lastTouchType: one jump from a ceiling until upJumps resets,
    /// MaxSideJumps from a side, and from a bottom surface while doneFlyClicks is at most
    /// MaxClicksInFly. With MaxClicksInFly 2, an ENTER sets the count to 0, so jumps at counts 0, 1
    /// and 2 are allowed: three before the next reset.
    /// </summary>
    private bool isAllowedToJump()
    {
        bool res = false;
        switch (lastTouchType)
        {
            case ETouchType.UP_WALL:
                if (upJumps < 1)
                {
                    res = true;
                }
                break;
            case ETouchType.SIDE_WALL_LEFT:
            case ETouchType.SIDE_WALL_RIGH:
                if (sideJumps < MaxSideJumps)
                {
                    res = true;
                }
                break;
            case ETouchType.BOTTOM_WALL:
                if (doneFlyClicks < MaxClicksInFly + 1)
                {
                    res = true;
                }
                break;
        }

        return res;
    }

    private void onMouseDown(Vector3 pos)
    {
        if (!IsAllowedToMove || !isAllowedToJump())
        {
            return;
        }

        mousePressed = true;
        jumpCancelled = false;

        lineRenderer.SetVertexCount(2);
        lineRenderer.SetPosition(0, pos);
        lineRenderer.SetPosition(1, pos);

        if (this.OnMoveListener != null)
        {
            this.OnMoveListener.OnMoveStarted(pos);
        }
    }

    /// <summary>
    /// The direction runs from the rigidbody to the pointer. The speed is sqrt(2 g h), with h the
    /// pointer distance capped at MaxForce: the launch speed that reaches height h when fired
    /// straight up. Distance 3, MaxForce 5 and gravity 9.81 give sqrt(58.86), about 7.67. A pointer
    /// exactly on the body gives a zero vector.
    /// </summary>
    private Vector2 CalculateVelocity(Vector2 pos)
    {
        Vector2 v = new Vector2(pos.x - player.rigidbody2D.position.x, pos.y - player.rigidbody2D.position.y);
        float factor = Math.Min(v.magnitude, MaxForce);
        float magnitude = (float)Math.Sqrt(2 * factor * Physics2D.gravity.magnitude);
        Vector2 velocity = v.normalized * magnitude;

        return velocity;
    }

    private void onMouseMove(Vector3 pos)
    {
        if (!IsAllowedToMove || !isAllowedToJump() || jumpCancelled)
        {
            return;
        }

        mousePressed = true;
        Vector2 velocity = CalculateVelocity(pos);

        int count = 0;
        pathRender.SetVertexCount((int)Math.Ceiling(1f / TRACE_STEP));
        // Samples the arc x = vx t, y = vy t - g t^2 / 2 every TRACE_STEP seconds up to
        // MAX_TIME_TRACE, offset by the player's position, to preview the path the launch velocity
        // would give.
        for (float t = 0f; t < MAX_TIME_TRACE; t += TRACE_STEP)
        {
            Vector3 point = new Vector3
            (
                (velocity.x) * t,
                velocity.y * t - Physics2D.gravity.magnitude * t * t / 2
            );

            pathRender.SetPosition(count++, point + player.transform.position);
        }

        float distance = Vector3.Distance(pos, player.transform.position);
        // Texture repeat grows with drag length; for example, distance 4 with WayScaleFactor 0.5
        // tiles the texture twice.
        lineRenderer.material.mainTextureScale = new Vector2(distance * WayScaleFactor, 1);
        lineRenderer.SetVertexCount(2);
        lineRenderer.SetPosition(0, player.transform.position);
        lineRenderer.SetPosition(1, pos);

        if (this.OnMoveListener != null)
        {
            this.OnMoveListener.OnMoved(pos);
        }
    }

    private void onMouseUp(Vector3 pos)
    {
        // Only an allowed press or move sets mousePressed, so a release after a refused press does
        // nothing.
        if (!mousePressed || !IsAllowedToMove || jumpCancelled)
        {
            return;
        }

        mousePressed = false;
        pathRender.SetVertexCount(0);
        lineRenderer.SetVertexCount(0);

        switch (lastTouchType)
        {
            case ETouchType.BOTTOM_WALL:
                // On a bottom surface with all fly clicks used, a player in STAY gets the count
                // restarted. With MaxClicksInFly 2, doneFlyClicks goes from 2 to 0, then to 1
                // after the increment.
                if (doneFlyClicks >= MaxClicksInFly)
                {
                    if (playerState == ECollisionState.COLLISION_STAY)
                    {
                        doneFlyClicks = 0;
                    }
                }
                doneFlyClicks++;
                break;
            case ETouchType.SIDE_WALL_LEFT:
            case ETouchType.SIDE_WALL_RIGH:
                sideJumps++;
                break;
            case ETouchType.UP_WALL:
                upJumps++;
                break;
        }

        MakeMove(pos);
    }

    /// <summary>
    /// Velocity is set inside the fixed-update callback and computed there from the rigidbody's
    /// position at that moment. The listener receives the velocity actually set.
    /// </summary>
    public void MakeMove(Vector3 fingerPoint)
    {
        player.Stick(false);
        player.GetFixedUpdate().ExecuteOnFixedUpdate(() =>
        {
            player.rigidbody2D.velocity =
                CalculateVelocity(fingerPoint);

            if (this.OnMoveListener != null)
            {
                this.OnMoveListener.OnMoveFinished(player.rigidbody2D.velocity, fingerPoint);
            }
        });
    }

    virtual public void Reset()
    {
        // lastTouchType returns to BOTTOM_WALL, so the next press is judged by the doneFlyClicks
        // rule, starting from 0.
        doneFlyClicks = 0;
        upJumps = 0;
        sideJumps = 0;
        lastTouchType = ETouchType.BOTTOM_WALL;
    }

    virtual public void StopEvents()
    {
        pathRender.SetVertexCount(0);
        lineRenderer.SetVertexCount(0);
        mouseEvent.Stop();
    }
}
