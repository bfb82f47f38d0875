/*
 * Moves a stamp pickup and flies it into the snake that collects it. Update does nothing until
 * Init sets the stamp, and it accumulates existTime on every frame. While a collection is running,
 * MoveTo shrinks the stamp and homes it in on the target. Otherwise, a stamp that has not been
 * eaten runs AI, CheckMoveEnd and Move. Server-controlled stamps skip AI and steer toward the
 * point given by MoveByCheck. Local stamps pick a heading and speed from the local player at
 * intervals.
 */
using UnityEngine;
using Com.Core;

///印章
public class StampController : MonoBehaviour {
    /// <summary>
    /// Seconds of existTime after which UpdateDefaultSpeed uses its later speed table.
    /// </summary>
    private const float T = 20f;
    private const float V1_A = 3.5f;
    private const float V1_B = 3f;
    private const float V2_A = 11f; 
    private const float V2_B = 7f;
    private const float L1_A = 5.5f; 
    private const float L1_B = 5f;
    private const float L2_A = 5f; 
    private const float L2_B = 3f;
    private const float CHECK_SNAKE_TIME = 0.06f;

    /// 蛇头当前位置
    public Vector3 currHeadPos = Vector3.zero;
    /// <summary>
    /// 单位时间移动的距离
    /// </summary>
    private float speed = 5;
    private Vector3 checkPos;

    public bool isMoveEnd = true;
    private float defaultSpeed;

    public bool canStartMove;
    public float currSpeed;
    public float currFace;
    public float destFace;
    public EntityStamp stamp;
    private SpriteRenderer headRenderer;
    private Vector3 headDire;

    /// <summary>
    /// Placeholder bounds that CheckBound replaces with the map's bounds.
    /// </summary>
    protected float minX = -15f;
    protected float maxX = 14.5f;
    protected float minY = -9f;
    protected float maxY = 9.4f;

    private bool isMoveToTarget;
    private EntitySnake target;
    private float moveTime;
    private float destScale;
    private float downScale;
    private float downScalePer;
    private float dist;
    private float existTime;
    private Vector2 moveDire;
    private float aiTime;

    private float distDiff;
    private float newCheckWithHeadRealDist;
    private float CHECK_DSET_SPEED_DIST_NORMAL;
    private float constA;

    void Awake()
    {
        headRenderer = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        existTime += Time.deltaTime;
        if (stamp == null || stamp.isLeaveWorld) return;
        if (isMoveToTarget) MoveTo();
        else if (!stamp.isBeEated)
        {
            AI();
            CheckMoveEnd();
            Move();
        }
    }

    private void MoveTo()
    {
        if (target != null && target.head != null)
        {
            moveTime += Time.deltaTime;
            downScale = transform.localScale.x - downScalePer;
            if (downScale >= 0)
            {
                transform.localScale = new Vector3(downScale, downScale, downScale);
            }

            dist = MathUtils.Distance(target.pos, transform.position);
            // Each step covers dist*moveTime/lightMoveSpeed, a share of the remaining distance
            // that grows with elapsed time. With lightMoveSpeed 0.5 and moveTime 0.1, the step is
            // 20%.
            speed = dist / ((World.cfg.lightMoveSpeed / moveTime) * Time.deltaTime);
            // The second test holds once moveTime exceeds lightMoveSpeed, which forces arrival at
            // that point even outside headRadius.
            if (dist <= target.headRadius || dist < speed * Time.deltaTime)
            {
                MoveEnd();
            }
            else
            {
                moveDire = Vector3.Normalize(target.pos - transform.position);
                transform.Translate(moveDire * speed * Time.deltaTime);
            }
        }
        else
        {
            // If the target or its head is gone, the collection is dropped and the stamp returns
            // to full size.
            transform.localScale = new Vector3(destScale, destScale, destScale);
            isMoveToTarget = false;
            stamp.isBeEated = false;
        }
    }

    private bool isDealLeave;
    public void Init(EntityStamp stamp, Vector3 headPos)
    {
        this.stamp = stamp;
        transform.position = headPos;
        headRenderer.sprite = SpriteManager.Instance.GetSprite(stamp.cfg.spriteName);
        currHeadPos = transform.position;
        stamp.nextHeadPos = currHeadPos;
        currSpeed = World.cfg.SnakeSpeed(false, false);
        destScale = 1f;
        // The per-frame shrink step. For example, lightMoveSpeed 0.5, TAGET_FRAME 60 and
        // lightScaleSpeed 1 would give 1/30, so scale 1 reaches zero in about 30 frames.
        downScalePer = 1f / (World.cfg.lightMoveSpeed * World.TAGET_FRAME * World.cfg.lightScaleSpeed);
        // This re-arms CheckBound so that the leave report can fire again for the new stamp.
        isDealLeave = false;
    }

    void Move()
    {
        UpdateCurrSpeed();
        if (currSpeed > 0)
        {
            // A server-controlled stamp re-aims at checkPos every frame. A local stamp keeps the
            // heading set by AI or MoveByCheck.
            if (stamp.isServerCtl) headDire = (checkPos - currHeadPos).normalized;
            transform.position += headDire * currSpeed * Time.deltaTime;
            currHeadPos = transform.position;
            stamp.pos.x = currHeadPos.x;
            stamp.pos.y = currHeadPos.y;
        }
    }

    public void MoveToTarget(EntitySnake snake)
    {
        isMoveToTarget = true;
        target = snake;
        speed = World.cfg.lightMoveSpeed;
        moveTime = 0;
    }

    private void MoveEnd()
    {
        isMoveToTarget = false;
        gameObject.SetActive(false);
        stamp.isBeEated = true;
        // The stamp is hidden whatever the target, but BeEat runs only when the collector is the
        // local player.
        if(target is EntityMyself)
        {
            stamp.BeEat(target);
        }
    }

    public void LeaveWorld()
    {

    }

    private void AI()
    {
        if (stamp == null || stamp.isServerCtl) return;
        aiTime += Time.deltaTime;
        if(aiTime >= CHECK_SNAKE_TIME)
        {
            aiTime = 0;
            // This is the player's face minus the stamp's face, in 0 to 359. With the player at
            // 100 and the stamp at 30, 70 is under 90, so the stamp keeps 30. With the player at
            // 200, 170 makes the stamp adopt 200.
            int angle = ((int)World.myself.controller.currFace - (int)currFace + 360) % 360;
            int flag;
            if (angle < 90)
            {
                flag = (int)currFace;
            }
            else
            {
                flag = (int)World.myself.controller.currFace;
            }
            destFace = flag;
            headDire = EntityUtils.GetDireByFace(destFace + 90);
            UpdateDefaultSpeed();
            CheckBound();
        }
    }

    /// <summary>
    /// For the first T seconds, the speed is V2_A within L1_A of the local player and V1_A
    /// otherwise. After that, it is 7 within 5 units and 3 otherwise.
    /// </summary>
    public void UpdateDefaultSpeed()
    {
        dist = MathUtils.Distance(World.myself.pos, transform.position);
        if (existTime < T)
        {
            if (dist < L1_A) defaultSpeed = V2_A;
            else if (dist > 5) defaultSpeed = V1_A;
            else
            {
                defaultSpeed = 15f * dist + V2_A - 82.5f;
            }
        }
        else
        {
            if (dist < 5) defaultSpeed = 7f;
            else if (dist > 3) defaultSpeed = 3f;
            else
            {
                defaultSpeed = 2f * dist + 7 - 10;
            }
        }
    }

    /// <summary>
    /// Eases toward defaultSpeed, clamped at it. It rises at 5x defaultSpeed per second and falls
    /// at 2.5x. With defaultSpeed 7 and a 0.02 s frame, it rises 0.7 per frame.
    /// </summary>
    private void UpdateCurrSpeed()
    {
        if (currSpeed < defaultSpeed)
        {
            currSpeed += defaultSpeed * Time.deltaTime * 5f;
            if (currSpeed > defaultSpeed) currSpeed = defaultSpeed;
        }
        else if (currSpeed > defaultSpeed)
        {
            currSpeed -= defaultSpeed * Time.deltaTime * 2.5f;
            if (currSpeed < defaultSpeed) currSpeed = defaultSpeed;
        }
    }

    private void CheckMoveEnd()
    {
        // Dot product of the heading and the offset from checkPos. A value of zero or more means
        // the head has reached or passed checkPos along its heading. For example, heading (1,0),
        // checkPos.x 5 and a head at x 5.2 give 0.2.
        constA = headDire.x * (currHeadPos.x - checkPos.x) + headDire.y * (currHeadPos.y - checkPos.y);
        if(constA >= 0)
        {
            if(!isMoveEnd)
            {
                isMoveEnd = true;
            }
        }
        else
        {
            isMoveEnd = false;
        }
    }

    /// <summary>
    /// Copies only x and y, so checkPos keeps its own z, and the heading is aimed from the current
    /// position.
    /// </summary>
    public void MoveByCheck(Vector3 checkPos, int dface)
    {
        canStartMove = true;
        this.checkPos.x = checkPos.x;
        this.checkPos.y = checkPos.y;
        destFace = dface;
        headDire = (this.checkPos - transform.position).normalized;
    }

    protected void CheckBound()
    {
        // Bounds are reloaded from the map on each check, and isDealLeave keeps EntityLeave to one
        // call per Init.
        if (stamp.isDead || isDealLeave) return;
        minX = SceneManager.Instance.tmap.minMapX;
        maxX = SceneManager.Instance.tmap.maxMapX;
        minY = SceneManager.Instance.tmap.minMapY;
        maxY = SceneManager.Instance.tmap.maxMapY;

        if (currHeadPos.x < minX
                    || currHeadPos.x > maxX
                    || currHeadPos.y > maxY
                    || currHeadPos.y < minY)
        {
            isDealLeave = true;
            SceneManager.Instance.EntityLeave(stamp.id, false);
        }
    }
}
