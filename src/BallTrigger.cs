/*
 * Handles ball-to-ball and ball-to-cushion contact for a pool table through trigger colliders,
 * with each ball's velocity and spin held in its BallModel instead of in Rigidbody physics. On
 * trigger entry the faster ball of a pair registers the contact in ballTigger, enterTrigger and
 * enter. Ball 0's OnTriggerStay later replays those contacts through ballTrigger into
 * ballCollision. Each fixed step the cue ball's component also sweeps all moving balls: it solves
 * a quadratic for the earliest contact within two steps, pulls the mover to touching distance, and
 * sends pairs already touching to stayBallTrigger. Cushion hits go through ballRebound, limited by
 * ballReboundTime to one per step. Leaving the last table-top collider hands the ball to the
 * Rigidbody and records the pot in GameFactory's shared game state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BallTrigger : MonoBehaviour
{

    private float triggerTime = 0.05f;
    /// <summary>
    /// Once-per-step guard for ballRebound. ballRebound returns early while this equals
    /// Config.fixTime and sets it to Config.fixTime when it finishes, and FixedUpdate sets it back
    /// to 0, so a ball rebounds at most once between two FixedUpdate calls. Because it starts at
    /// Config.fixTime, a rebound requested before the first FixedUpdate is skipped.
    /// </summary>
    private float ballReboundTime = Config.fixTime;

    /// <summary>
    /// Model of this ball, cached from its Ball component in Start; the rebound, pocket and
    /// speed-comparison code reads and writes velocity (lineDirection) and spins through it.
    /// </summary>
    private BallModel thisBallModel;

    private Dictionary<GameObject, float> stayTime = new Dictionary<GameObject, float>();
    /// <summary>
    /// Balls currently touching this one. addBallTrigger puts each ball of a pair into the other's
    /// list, but OnTriggerExit removes only from the exiting side's own list. FixedUpdate sends
    /// pairs found here to stayBallTrigger instead of the contact-time solve, and stayBallTrigger
    /// walks these lists to spread a hit.
    /// </summary>
    public List<GameObject> ballTigger;

    private Ray ray;

    private RaycastHit hit;

    /// <summary>
    /// Count of TableTop trigger pieces this ball overlaps, raised on enter and lowered on exit;
    /// when it falls back to 0, the ball has left every table-top piece and the pocket handling in
    /// OnTriggerExit runs.
    /// </summary>
    public int middle = 0;

    /// <summary>
    /// Recursion depth for stayBallTrigger chain reactions: each call counts itself in and out
    /// again, and the recursion stops once it passes 3; ballTrigger also sets it to 0 after a hit.
    /// </summary>
    private int loop = 0;

    /// <summary>
    /// Ball numbers of new contacts recorded by addBallTrigger on the faster ball; ball 0's
    /// OnTriggerStay pass sorts them, replays them and clears the list.
    /// </summary>
    public List<int> enterTrigger = new List<int>();

    /// <summary>
    /// Cushion piece this ball is touching. Only the first TableEdge entry sets it (while it is
    /// null), and any TableEdge exit clears it. ballCollision reads it on both balls to turn a ball
    /// hit into a rebound off that cushion.
    /// </summary>
    public GameObject boundTriggerObj;

    /// <summary>
    /// Set when a new ball contact is first seen on this component, and cleared by ball 0's replay
    /// pass. It is set even when addBallTrigger records nothing, in which case the replay finds an
    /// empty list.
    /// </summary>
    public bool enter;


    void Start()
    {

        // Needs a Ball component on the same object; FixedUpdate, the trigger callbacks and
        // ballRebound use thisBallModel without a null check.
        thisBallModel = this.gameObject.transform.GetComponent<Ball>().ballModel;
    }
    /// <summary>
    /// Continuous-contact sweep. Every component clears its rebound guard here, but only the cue
    /// ball's component goes on to loop over all balls, so the sweep runs once per physics step for
    /// the whole table. For each moving ball it finds the earliest contact with another ball within
    /// the next two steps and, if there is one, moves the ball forward to touching distance.
    /// </summary>
    void FixedUpdate()
    {

        if (ballReboundTime > 0)
        {
            ballReboundTime = 0;
        }

        // While a ball is being placed (pickUp), no contact solving happens; the trigger callbacks
        // also return early in this mode and only change ball 0's ballPlace.
        if (GameFactory.GetInstance().pickUp)
        {
            return;
        }

        if (thisBallModel.ballType == PoolEightBallSort.CueBall)
        {

            foreach (GameObject movingBall in GameFactory.GetInstance().ballDic.Values)
            {
                BallModel movingModel = movingBall.transform.GetComponent<Ball>().ballModel;
                // A stopped ball never acts as the mover, but it can still be the met ball of a
                // moving one.
                if (Formula.lineSpeed(movingModel.lineDirection) > 0)
                {
                    // t is the best contact time so far, in units of one step. Its start value of
                    // 2 is above any time that can be picked, because only roots in (0, 1), or
                    // roots in [1, 2) shifted down by one, are kept.
                    float t = 2;
                    bool inStep = false;
                    GameObject metBall = null;
                    Vector3 metRelativeSpeed = Vector3.zero;

                    // ballDic is rebuilt with its entries inserted in ascending key order before
                    // the inner loop. The new dictionary replaces the shared one, while the outer
                    // foreach keeps enumerating the dictionary it started on.
                    GameFactory.GetInstance().ballDic = (from o in GameFactory.GetInstance().ballDic orderby o.Key select o).ToDictionary(p => p.Key, o => o.Value);
                    foreach (GameObject ball in GameFactory.GetInstance().ballDic.Values)
                    {
                        // Speed of the moving ball taken before each candidate is processed; a call
                        // to stayBallTrigger can change it, the check below tells whether it has
                        // dropped, and the tie-break compares it with the other ball's speed.
                        float speedBefore = Formula.lineSpeed(movingModel.lineDirection);
                        // Pairs already in contact skip the contact-time solve and go to
                        // stayBallTrigger, which collides them only if they overlap and are still
                        // closing in.
                        if (movingBall.GetComponent<BallTrigger>().ballTigger.Contains(ball))
                        {
                            stayBallTrigger(movingBall, ball, "e");
                            continue;
                        }
                        BallModel ballModel = ball.transform.GetComponent<Ball>().ballModel;
                        if (ball == movingBall || !ball.activeSelf || Formula.lineSpeed(movingModel.lineDirection) < speedBefore)
                        {
                            continue;
                        }

                        // Tie-break for equal speeds: the pair is handled only when the
                        // lower-numbered ball is the mover. For example, balls 3 and 5 both at
                        // speed 0.4 are solved while ball 3 is movingBall and skipped while ball 5
                        // is.
                        if (speedBefore == Formula.lineSpeed(ballModel.lineDirection))
                        {
                            if (movingModel.ballNum > ballModel.ballNum)
                            {
                                continue;
                            }
                        }

                        // The y component is copied from movingModel and is not a difference, but
                        // only x and z are used afterwards.
                        Vector3 relativeSpeed = new Vector3(Formula.doubleSub((movingModel.lineDirection.x * Config.fixTime), (ballModel.lineDirection.x * Config.fixTime)),
                                                            movingModel.lineDirection.y,
                                                            Formula.doubleSub((movingModel.lineDirection.z * Config.fixTime), (ballModel.lineDirection.z * Config.fixTime)));
                        // Squared x-z length of how far the two balls close in on each other in
                        // one step (velocities times Config.fixTime); it is the leading
                        // coefficient of the contact-time quadratic.
                        double mSpeed = relativeSpeed.x * relativeSpeed.x + relativeSpeed.z * relativeSpeed.z;

                        // Quick rejection: the gap between the surfaces divided by the relative
                        // travel per step estimates the steps to contact, and pairs more than two
                        // steps away are skipped. A gap of 0.1 with travel of 0.02 per step gives
                        // 5, so that pair is skipped. Zero relative travel with a positive gap
                        // divides to infinity and is skipped as well.
                        if (((movingBall.transform.position - ball.transform.position).magnitude - Config.ballDiameter) / Math.Sqrt(mSpeed) > 2)
                        {
                            continue;
                        }

                        float x0 = movingBall.transform.position.x;
                        float z0 = movingBall.transform.position.z;
                        float x1 = ball.transform.position.x;
                        float z1 = ball.transform.position.z;
                        // Contact-time quadratic. With d the centre offset, r the relative step
                        // and D = Config.ballDiameter, the condition |d + r·t|² = D² expands to
                        // mSpeed·t² + m·t + n = 0, where m = 2·d·r and n = |d|² − D².
                        double m = (2 * Formula.doubleAdd(Formula.doubleSub(x0, x1) * relativeSpeed.x, Formula.doubleSub(z0, z1) * relativeSpeed.z));
                        double n = (Formula.doubleSub(Formula.doubleAdd(Formula.doubleSub(x0, x1) * Formula.doubleSub(x0, x1), (Formula.doubleSub(z0, z1) * Formula.doubleSub(z0, z1))), (Config.ballDiameter * Config.ballDiameter)));
                        float timeMin = 0;
                        // A time is solved only with relative motion (mSpeed > 0), balls not yet
                        // overlapping (n ≥ 0) and balls approaching (m < 0); overlapping pairs get
                        // no contact time here.
                        if (mSpeed > 0 && n >= 0 && m < 0)
                        {
                            // The smaller root is the first contact. Example with D = 1, d = (1.5,
                            // 0) and r = (−1, 0): mSpeed = 1, m = −3, n = 1.25, discriminant 4, so
                            // timeMin = (3 − 2) / 2 = 0.5, contact halfway through this step.
                            // Under these conditions the root cannot be negative. A negative
                            // discriminant (paths that miss) gives NaN, which fails every
                            // comparison below, so nothing is picked.
                            timeMin = (float)((-m - Math.Sqrt((m * m - 4 * mSpeed * n))) / (2 * mSpeed));
                            // A root inside (0, 1) means contact within the current step; that
                            // pair replaces a pick for a later step or a later root in this one,
                            // and both balls get move = false for this step.
                            if (timeMin > 0 && timeMin < 1 && (timeMin < t || !inStep))
                            {
                                inStep = true;
                                metBall = ball;
                                t = timeMin;
                                metRelativeSpeed = relativeSpeed;

                                movingBall.GetComponent<Ball>().move = false;
                                metBall.GetComponent<Ball>().move = false;
                            }
                            else if (timeMin >= 1)
                            {
                                // Contact during the following step: the root is shifted down by
                                // one, so 1.3 becomes 0.3, and kept as metBall when below t. This
                                // branch does not set inStep or clear the move flags.
                                timeMin -= 1;
                                if (timeMin > 0 && timeMin < 1 && timeMin < t)
                                {
                                    metBall = ball;
                                    t = timeMin;
                                    metRelativeSpeed = relativeSpeed;
                                }
                            }


                            // t is truncated to four decimals after Config.addCorrectFloat is
                            // added. For example, 0.123456 becomes 0.1234 when the addend is too
                            // small to carry. This runs after every solved candidate, whether or
                            // not it was picked.
                            t = (int)((t + Config.addCorrectFloat) * 10000) / 10000.0f;
                        }
                    }
                    // Only movingBall is moved, by the relative step times t. This changes the
                    // centre offset from d to d + r·t, which lies one diameter from the met ball,
                    // so the two centres end up touching on the solved path; the met ball stays
                    // where it is.
                    if (metBall != null)
                    {
                        float newX = 0;
                        float newZ = 0;

                        float metSpeed = Formula.lineSpeed(metRelativeSpeed);
                        // With zero relative speed there is no direction to push along, so the
                        // ball is moved only by metRelativeSpeed·t.
                        if (metSpeed == 0)
                        {
                            newX = Formula.decimalAdd(Formula.decimalAdd(movingBall.transform.position.x, metRelativeSpeed.x * t), 0);
                            newZ = Formula.decimalAdd(Formula.decimalAdd(movingBall.transform.position.z, metRelativeSpeed.z * t), 0.0f);

                        }
                        else
                        {
                            // An extra 0.001 is added along metRelativeSpeed divided by its
                            // Formula.lineSpeed. Example: a relative step of (−0.02, 0) where
                            // lineSpeed gives 0.02, with t = 0.5, moves x by −0.01 and then by
                            // −0.001 more, 0.011 in all.
                            newX = Formula.decimalAdd(Formula.decimalAdd(movingBall.transform.position.x, metRelativeSpeed.x * t), Formula.decimalDivide(metRelativeSpeed.x, metSpeed) * 0.001f);
                            newZ = Formula.decimalAdd(Formula.decimalAdd(movingBall.transform.position.z, metRelativeSpeed.z * t), Formula.decimalDivide(metRelativeSpeed.z, metSpeed) * 0.001f);
                        }

                        // Trace line of the old and new position, the relative step and t, written
                        // before the move.
                        InitGame.instance.SaveFileTongBu(Application.persistentDataPath, "GameBug.txt", "name=" + movingBall.name + "x=" + movingBall.transform.position.x + "z=" + movingBall.transform.position.z + "xa-"+ newX + "za-" + newZ + "relativePosMin x=" + metRelativeSpeed.x + "z=" + metRelativeSpeed.z + "timeMin=" + t);

                        // Height is set to Config.ballHigh rather than kept from the current
                        // position.
                        movingBall.transform.position = new Vector3(newX, Config.ballHigh, newZ);

                        // Both balls of the pair get noFriction = false, whether the contact falls
                        // in this step or the next.
                        movingBall.GetComponent<Ball>().noFriction = false;
                        metBall.GetComponent<Ball>().noFriction = false;

                    }
                }
            }

        }
    }
    /// <summary>
    /// Sorts trigger entries by tag. Another ball brings contact registration, sounds and first-hit
    /// rules; a TableTop piece raises the middle count; a cushion starts the first rebound; and a
    /// Hole entry of the black eight records its pocket.
    /// </summary>
    void OnTriggerEnter(Collider collider)
    {

        if (collider.tag.Equals("Ball"))
        {
            // During placement, a ball contact only clears ball 0's ballPlace; OnTriggerExit sets
            // it back.
            if (GameFactory.GetInstance().pickUp)
            {
                GameFactory.GetInstance().ballDic[0].transform.GetComponent<Ball>().ballPlace = false;
                return;
            }
            // If the faster side registers the pair first, the partner's callback for the same
            // contact finds it listed and skips sounds and registration. If the slower side runs
            // first, it plays the sounds and records nothing, and the faster side still registers
            // the pair after it.
            if (!ballTigger.Contains(collider.gameObject))
            {
                this.gameObject.transform.Find("Sound").GetComponent<GameSound>().StartBgm(SoundType.Trigger_Ball);
                collider.gameObject.transform.Find("Sound").GetComponent<GameSound>().StartBgm(SoundType.Trigger_Ball);
                enter = true;
                addBallTrigger(this.gameObject, collider.gameObject);

                // First-hit rule: in Batter or Match play, the first ball a moving cue ball
                // touches is stored in collisionBall, and the null check keeps later contacts from
                // replacing it.
                if (thisBallModel.ballType == PoolEightBallSort.CueBall && GameFactory.GetInstance().gamePlayModel.collisionBall == null)
                {
                    if (thisBallModel.lineDirection.x != 0 || thisBallModel.lineDirection.z != 0)
                    {
                        if (GameFactory.GetInstance().playerType == PlayerType.Batter || GameFactory.GetInstance().playerType == PlayerType.Match)
                        {
                            // Under LineFreeBall, the first hit also sets lineFreeRuleBool to the
                            // opposite of cueBallExceed.
                            if (GameFactory.GetInstance().change == Change.LineFreeBall)
                            {
                                if (GameFactory.GetInstance().gamePlayModel.cueBallExceed)
                                {
                                    GameFactory.GetInstance().gamePlayModel.lineFreeRuleBool = false;
                                }
                                else
                                {
                                    GameFactory.GetInstance().gamePlayModel.lineFreeRuleBool = true;
                                }
                                GameFactory.GetInstance().gamePlayModel.collisionBall = collider.gameObject;
                            }
                            else
                            {
                                GameFactory.GetInstance().gamePlayModel.collisionBall = collider.gameObject;
                            }
                        }
                    }
                }
                // In Free play, only a flag is raised, on every new cue-ball contact.
                if (thisBallModel.ballType == PoolEightBallSort.CueBall && GameFactory.GetInstance().playerType == PlayerType.Free)
                {
                    GameFactory.GetInstance().gamePlayModel.firstCollisionBall = true;
                }
            }
        }
        if (collider.tag.Equals("TableTop"))
        {
            middle++;
        }
        if (collider.gameObject.tag.Equals("TableEdge"))
        {
            // Only the first cushion piece touched starts a rebound; another TableEdge entered
            // while boundTriggerObj is set is ignored until an exit clears it.
            if (boundTriggerObj == null)
            {
                boundTriggerObj = collider.gameObject;
                ballRebound(boundTriggerObj, "a");
            }
        }
        //黑8被打进了
        if (thisBallModel.ballType == PoolEightBallSort.BlackEight)
        {
            // The pocket is read from the hole collider's name; a name outside the six leaves
            // factHole as it was.
            if (collider.tag.Equals("Hole"))
            {
                switch (collider.gameObject.name)
                {
                    case "LeftTop":
                        GameFactory.GetInstance().factHole = TableHole.LeftTop;
                        break;
                    case "LeftMiddle":
                        GameFactory.GetInstance().factHole = TableHole.LeftMiddle;
                        break;
                    case "LeftBottom":
                        GameFactory.GetInstance().factHole = TableHole.LeftBottom;
                        break;
                    case "RightTop":
                        GameFactory.GetInstance().factHole = TableHole.RightTop;
                        break;
                    case "RightMiddle":
                        GameFactory.GetInstance().factHole = TableHole.RightMiddle;
                        break;
                    case "RightBottom":
                        GameFactory.GetInstance().factHole = TableHole.RightBottom;
                        break;
                }
            }


        }
    }
    /// <summary>
    /// Called for each collider this ball stays in, every physics step. Ball 0's component first
    /// replays the contacts that addBallTrigger recorded on all balls. After that, this ball's
    /// resting overlaps with other balls and a stalled stop on a cushion are handled.
    /// </summary>
    void OnTriggerStay(Collider collider)
    {
        //触发信息补偿
        if (this.gameObject.GetComponent<Ball>().ballModel.ballNum == 0)
        {

            // The replay visits balls in ascending number. Because ball 0 may stay in several
            // colliders, the pass can repeat within one step, but the first pass clears the enter
            // flags, so later passes find nothing new.
            GameFactory.GetInstance().ballDic = (from o in GameFactory.GetInstance().ballDic orderby o.Key select o).ToDictionary(p => p.Key, o => o.Value);
            foreach (var obj in GameFactory.GetInstance().ballDic.Values)
            {
                if (obj.GetComponent<BallTrigger>().enter)
                {
                    obj.GetComponent<BallTrigger>().enter = false;
                    // One ball's contacts are replayed in ascending ball number, so several
                    // contacts made in one step resolve in a fixed order.
                    obj.GetComponent<BallTrigger>().enterTrigger.Sort();
                    foreach (int index in obj.GetComponent<BallTrigger>().enterTrigger)
                    {
                        InitGame.instance.SaveFileTongBu(Application.persistentDataPath, "GameBug.txt", "name=" + obj.name + "ballNum=" + index);
                        // Each recorded number is looked up with the ballDic indexer, so it must
                        // still be a key there; otherwise a KeyNotFoundException is thrown.
                        obj.GetComponent<BallTrigger>().ballTrigger(obj, GameFactory.GetInstance().ballDic[index]);
                    }
                    // Cleared so the same contact is not collided again on the next stay call.
                    obj.GetComponent<BallTrigger>().enterTrigger.Clear();
                }
            }
        }



        if (collider.gameObject.tag.Equals("Ball"))
        {
            if (GameFactory.GetInstance().pickUp)
            {
                GameFactory.GetInstance().ballDic[0].transform.GetComponent<Ball>().ballPlace = false;
                return;
            }
            // Resting-overlap separation; stayBall acts only when both balls are stopped.
            stayBall(collider.gameObject);
        }

        if (collider.gameObject.tag.Equals("TableEdge"))
        {
            // A ball stopped (x and z of lineDirection both 0) inside a cushion trigger is pushed
            // on each stay call along minus its position, toward the world origin, by a step
            // scaled by 0.05 · Config.fixTime.
            if (thisBallModel.lineDirection.x == 0)
            {
                if (thisBallModel.lineDirection.z == 0)
                {
                    this.gameObject.transform.Translate(new Vector3(-this.gameObject.transform.position.x / Formula.lineSpeed(this.gameObject.transform.position) * (0.05f) * (Config.fixTime), 0, (-this.gameObject.transform.position.z) / Formula.lineSpeed(this.gameObject.transform.position) * (0.05f) * (Config.fixTime)), Space.World);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Undoes the entry bookkeeping, and is also where pocketing starts: the ball is potted when it
    /// leaves its last TableTop piece, as counted in middle.
    /// </summary>
    void OnTriggerExit(Collider collider)
    {
        if (collider.tag.Equals("Ball"))
        {
            // Leaving a ball during placement makes ball 0 placeable again.
            if (GameFactory.GetInstance().pickUp)
            {
                GameFactory.GetInstance().ballDic[0].transform.GetComponent<Ball>().ballPlace = true;
                return;
            }
            if (ballTigger.Contains(collider.gameObject))
            {
                InitGame.instance.SaveFileTongBu(Application.persistentDataPath, "GameBug.txt", "===Exit" + this.gameObject.name + "_" + collider.gameObject.name);
                // Only this side's list changes; the partner removes this ball in its own
                // OnTriggerExit.
                ballTigger.Remove(collider.gameObject);
            }
            if (stayTime.ContainsKey(collider.gameObject))
            {
                stayTime.Remove(collider.gameObject);
            }
        }

        if (collider.tag.Equals("TableTop"))
        {
            middle--;

            if (middle == 0)
            {
                float xX = 0, xZ = 0, holeX = 0, holeZ = 0, cos = 0;
                float m = 0;
                // Per-pocket values come from the name of the table-top piece's parent, and only
                // holeX and holeZ are read after the switch. A parent name outside the six leaves
                // the hole at (0, 0).
                switch (collider.gameObject.transform.parent.name)
                {
                    case "LeftTop":
                        xX = 1;
                        xZ = 1;
                        holeX = Config.leftTopHoleX;
                        holeZ = Config.leftTopHoleZ;
                        cos = 0.2f;
                        m = 1;
                        break;
                    case "LeftMiddle":
                        xX = 0;
                        xZ = 1;
                        holeX = Config.leftCenterHoleX;
                        holeZ = Config.leftCenterHoleZ;
                        cos = 0.25f;
                        m = 1;
                        break;
                    case "LeftBottom":
                        xX = -1;
                        xZ = 1;
                        holeX = Config.leftBottomHoleX;
                        holeZ = Config.leftBottomHoleZ;
                        cos = 0.2f;
                        m = 1;
                        break;
                    case "RightTop":
                        xX = 1;
                        xZ = -1;
                        holeX = Config.RightTopHoleX;
                        holeZ = Config.RightTopHoleZ;
                        cos = 0.2f;
                        m = 1;
                        break;
                    case "RightMiddle":
                        xX = 0;
                        xZ = -1;
                        holeX = Config.RightCenterHoleX;
                        holeZ = Config.RightCenterHoleZ;
                        cos = 0.25f;
                        m = 1;
                        break;
                    case "RightBottom":
                        xX = -1;
                        xZ = -1;
                        holeX = Config.RightBottomHoleX;
                        holeZ = Config.RightBottomHoleZ;
                        cos = 0.2f;
                        m = 1;
                        break;
                }
                // cos1 is computed but never used.
                float cos1 = (thisBallModel.lineDirection.x * xX + thisBallModel.lineDirection.z * xZ) /
                            (Formula.lineSpeed(thisBallModel.lineDirection) * Mathf.Sqrt(xX * xX + xZ * xZ));

                // Leaving a piece named Middle or Middle1 does not pot the ball, even when middle
                // reaches 0.
                if (!collider.gameObject.name.Equals("Middle") && !collider.gameObject.name.Equals("Middle1"))
                {
                    // While xuanDingObj is shown, ball 0 is not potted by this path.
                    if (GameFactory.GetInstance().xuanDingObj.activeSelf && this.gameObject.GetComponent<Ball>().ballModel.ballNum == 0)
                    {
                        return;
                    }
                    // addX and addZ form a pull of length 0.1 from the ball toward the pocket.
                    // Example: ball at (0, 0) and hole at (3, 4) are 5 apart, giving addX = 0.06
                    // and addZ = 0.08.
                    var addX = 0.1f * (holeX - this.gameObject.transform.position.x) / Mathf.Sqrt((holeX - this.gameObject.transform.position.x) * (holeX - this.gameObject.transform.position.x) + (holeZ - this.gameObject.transform.position.z) * (holeZ - this.gameObject.transform.position.z));
                    var addZ = 0.1f * (holeZ - this.gameObject.transform.position.z) / Mathf.Sqrt((holeX - this.gameObject.transform.position.x) * (holeX - this.gameObject.transform.position.x) + (holeZ - this.gameObject.transform.position.z) * (holeZ - this.gameObject.transform.position.z));
                    //进洞动画
                    if (this.transform.GetComponent<Rigidbody>().isKinematic)
                    {
                        // isKinematic still true means this ball has not been potted yet. The
                        // block below sets it to false, so a ball is potted only once, and
                        // ballRebound ignores it afterwards.
                        this.gameObject.transform.Find("Sound").GetComponent<GameSound>().StartBgm(SoundType.Into_Hole);
                        // New velocity is 0.6 times lineDirection divided by its
                        // Formula.lineSpeed, plus the pull toward the pocket, with y set to 0.
                        thisBallModel.lineDirection = new Vector3(0.6f * thisBallModel.lineDirection.x / Formula.lineSpeed(thisBallModel.lineDirection) + addX, 0, 0.6f * thisBallModel.lineDirection.z / Formula.lineSpeed(thisBallModel.lineDirection) + addZ);
                        // Hands the ball to the Rigidbody: with isKinematic false the engine moves
                        // it, and its collider stops acting as a trigger.
                        this.transform.GetComponent<Rigidbody>().isKinematic = false;
                        this.transform.GetComponent<SphereCollider>().isTrigger = false;
                        this.gameObject.GetComponent<Ball>().ballModel.angularVertical = 0;
                        this.gameObject.GetComponent<Ball>().ballModel.angularHorizontal = 0;
                        // lineDirection is zeroed half a second later by waitPutBlackBall.
                        StartCoroutine(waitPutBlackBall());
                        // Pot bookkeeping depends on play type. Batter and Match add the ball to
                        // gamePlayModel.potBall. Free moves an object ball from ballDic into
                        // ballDicRemove under the same number, or sets cueBallHole for the cue
                        // ball. Other play types record nothing.
                        if (GameFactory.GetInstance().playerType == PlayerType.Batter || GameFactory.GetInstance().playerType == PlayerType.Match)
                        {
                            potBall(this.gameObject);
                        }
                        else if (GameFactory.GetInstance().playerType == PlayerType.Free)
                        {
                            if (this.gameObject.GetComponent<Ball>().ballModel.ballType != PoolEightBallSort.CueBall)
                            {
                                GameFactory.GetInstance().ballDicRemove.Add(this.transform.GetComponent<Ball>().ballModel.ballNum, this.gameObject);
                                GameFactory.GetInstance().ballDic.Remove(this.transform.GetComponent<Ball>().ballModel.ballNum);
                            }
                            else
                            {
                                GameFactory.GetInstance().cueBallHole = true;
                            }
                        }
                    }
                }
            }
        }

        if (collider.gameObject.tag.Equals("TableEdge"))
        {
            // Any cushion exit clears the stored cushion, even if it is a different piece from the
            // one entered.
            boundTriggerObj = null;
        }
    }

    /// <summary>
    /// Coroutine started on pocketing; after 0.5 s of scaled game time it zeroes the velocity of
    /// the ball it runs on.
    /// </summary>
    IEnumerator waitPutBlackBall()
    {
        yield return new WaitForSeconds(0.5f);
        BallModel thisBallModel = this.gameObject.GetComponent<Ball>().ballModel;
        thisBallModel.lineDirection = Vector3.zero;
    }
    /// <summary>
    /// Registers a new ball contact on the faster ball when targetObj is moving. obj's number goes
    /// into enterTrigger for ball 0's replay, and each ball enters the other's ballTigger. A slower
    /// or stopped ball records nothing here.
    /// </summary>
    private void addBallTrigger(GameObject targetObj, GameObject obj)
    {
        BallModel model1 = obj.transform.GetComponent<Ball>().ballModel;

        if (Formula.lineSpeed(targetObj.transform.GetComponent<Ball>().ballModel.lineDirection) > 0)
        {
            // Only the faster ball of the pair (either one, at equal speeds) records the contact:
            // its squared speed is compared with the other ball's.
            if ((thisBallModel.lineDirection.x * thisBallModel.lineDirection.x + thisBallModel.lineDirection.z * thisBallModel.lineDirection.z) >= model1.lineDirection.x * model1.lineDirection.x + model1.lineDirection.z * model1.lineDirection.z)
            {
                enterTrigger.Add(obj.GetComponent<Ball>().ballModel.ballNum);
                ballTigger.Add(obj);
                obj.transform.GetComponent<BallTrigger>().ballTigger.Add(targetObj);
            }
        }
    }

    /// <summary>
    /// Replay step, called from ball 0's OnTriggerStay on targetObj's own component. The speed rule
    /// of addBallTrigger is checked again with the current velocities, and only then is the pair
    /// collided.
    /// </summary>
    private void ballTrigger(GameObject targetObj, GameObject obj)
    {
        if (obj.tag.Equals("Ball"))
        {
            BallModel model1 = obj.transform.GetComponent<Ball>().ballModel;

            if (Formula.lineSpeed(targetObj.transform.GetComponent<Ball>().ballModel.lineDirection) > 0)
            {
                if ((thisBallModel.lineDirection.x * thisBallModel.lineDirection.x + thisBallModel.lineDirection.z * thisBallModel.lineDirection.z) >= model1.lineDirection.x * model1.lineDirection.x + model1.lineDirection.z * model1.lineDirection.z)
                {
                    ballCollision(targetObj, obj, "ballTrigger");
                    // A completed hit resets this component's loop counter.
                    loop = 0;

                }
            }
        }

    }

    /// <summary>
    /// Cushion rebound of this ball off piece obj. The piece's name picks the cushion line:
    /// straight pieces give angle 0 (line along x) or infinity (line along z), and arc pieces get a
    /// slope from Formula.arcCollidePoint. Velocity is then reflected with restitution Config.e1,
    /// plus a spin term when the ball spins. method only tags the trace line.
    /// </summary>
    private void ballRebound(GameObject obj, string method)
    {
        InitGame.instance.SaveFileTongBu(Application.persistentDataPath, "GameBug.txt", "type=" + method + "   ===ballReboundStart" + obj.name + "_" + this.gameObject.name + "speed=" + thisBallModel.lineDirection.x + "_" + thisBallModel.lineDirection.z + "pos=" + this.gameObject.transform.position.x + "_" + this.gameObject.transform.position.z);

        // A second call in the same step returns here, after the trace line has been written.
        if (ballReboundTime == Config.fixTime)
        {
            return;
        }

        // A ball already potted (non-kinematic) is not rebounded.
        if (!this.gameObject.GetComponent<Rigidbody>().isKinematic)
        {
            return;
        }

        this.gameObject.transform.Find("Sound").GetComponent<GameSound>().StartBgm(SoundType.Trigger_Edge);
        float angle = 0;
        Vector3 speedBall = Vector3.zero;
        float xB = 0;
        float zB = 0;
        float zs = 1;

        //解决角度太小球滚动
        if (Formula.lineSpeed(this.gameObject.GetComponent<Ball>().ballModel.lineDirection) < 0.02f)
        {
            this.gameObject.GetComponent<Ball>().ballModel.lineDirection = new Vector3(this.gameObject.GetComponent<Ball>().ballModel.lineDirection.x * 1.5f, this.gameObject.GetComponent<Ball>().ballModel.lineDirection.y, this.gameObject.GetComponent<Ball>().ballModel.lineDirection.z * 1.5f);
        }

        TableHole hole = TableHole.Null;

        // A name matching none of the pieces leaves angle at 0, so it is treated as a cushion
        // along x. Of the values set here, only angle and zs are read later, since xB and zB are
        // recomputed from angle in the spin branch.
        if (obj.name.Equals("TopCenter"))
        {

            angle = float.PositiveInfinity;
            xB = 0;
            zB = -1;
            zs = -1;
        }
        else if (obj.name.Equals("LeftTopCenter"))
        {
            angle = 0;
            xB = 1;
            zB = 0;
        }
        else if (obj.name.Equals("LeftBottomCenter"))
        {
            angle = 0;
            xB = 1;
            zB = 0;

        }
        else if (obj.name.Equals("RightTopCenter"))
        {
            angle = 0;
            xB = -1;
            zB = 0;
            zs = -1;

        }
        else if (obj.name.Equals("RightBottomCenter"))
        {
            angle = 0;
            xB = -1;
            zB = 0;
            zs = -1;

        }
        else if (obj.name.Equals("BottomCenter"))
        {
            angle = float.PositiveInfinity;
            xB = 0;
            zB = 1;
        }
        // Arc pieces: the value from Formula.arcCollidePoint is used below as the slope dz/dx of
        // the cushion line at the contact.
        if (obj.name.Equals("TopLeft"))
        {
            angle = Formula.arcCollidePoint(this.gameObject.transform.position.x,
            this.gameObject.transform.position.z,
            thisBallModel.lineDirection.x, thisBallModel.lineDirection.z, TableEdgeType.ArcTopRight);
            hole = TableHole.RightTop;

        }
        else if (obj.name.Equals("TopRight"))
        {
            angle = Formula.arcCollidePoint(this.gameObject.transform.position.x,
            this.gameObject.transform.position.z,
            thisBallModel.lineDirection.x, thisBallModel.lineDirection.z, TableEdgeType.ArcTopLeft);
            hole = TableHole.LeftTop;
        }
        else if (obj.name.Equals("LeftTopLeft"))
        {
            angle = Formula.arcCollidePoint(this.gameObject.transform.position.x,
                this.gameObject.transform.position.z,
                thisBallModel.lineDirection.x, thisBallModel.lineDirection.z, TableEdgeType.ArcLeftTopBottom);
            hole = TableHole.LeftMiddle;
        }
        else if (obj.name.Equals("LeftTopRight"))
        {
            angle = Formula.arcCollidePoint(this.gameObject.transform.position.x,
                this.gameObject.transform.position.z,
                thisBallModel.lineDirection.x, thisBallModel.lineDirection.z, TableEdgeType.ArcLeftTopTop);
            hole = TableHole.LeftTop;
        }
        else if (obj.name.Equals("LeftBottomLeft"))
        {
            angle = Formula.arcCollidePoint(this.gameObject.transform.position.x,
                this.gameObject.transform.position.z,
                thisBallModel.lineDirection.x, thisBallModel.lineDirection.z, TableEdgeType.ArcLeftBottomBottom);
            hole = TableHole.LeftBottom;
        }
        else if (obj.name.Equals("LeftBottomRight"))
        {
            angle = Formula.arcCollidePoint(this.gameObject.transform.position.x,
                this.gameObject.transform.position.z,
                thisBallModel.lineDirection.x, thisBallModel.lineDirection.z, TableEdgeType.ArcLeftBottomTop);
            hole = TableHole.LeftMiddle;
        }
        else if (obj.name.Equals("RightTopLeft"))
        {
            angle = Formula.arcCollidePoint(this.gameObject.transform.position.x,
                this.gameObject.transform.position.z,
                thisBallModel.lineDirection.x, thisBallModel.lineDirection.z, TableEdgeType.ArcRightTopTop);
            hole = TableHole.RightTop;
        }
        else if (obj.name.Equals("RightTopRight"))
        {
            angle = Formula.arcCollidePoint(this.gameObject.transform.position.x,
                this.gameObject.transform.position.z,
                thisBallModel.lineDirection.x, thisBallModel.lineDirection.z, TableEdgeType.ArcRightTopBottom);
            hole = TableHole.RightMiddle;
        }
        else if (obj.name.Equals("RightBottomLeft"))
        {
            angle = Formula.arcCollidePoint(this.gameObject.transform.position.x,
                this.gameObject.transform.position.z,
                thisBallModel.lineDirection.x, thisBallModel.lineDirection.z, TableEdgeType.ArcRightBottomTop);
            hole = TableHole.RightMiddle;
        }
        else if (obj.name.Equals("RightBottomRight"))
        {
            angle = Formula.arcCollidePoint(this.gameObject.transform.position.x,
                this.gameObject.transform.position.z,
                thisBallModel.lineDirection.x, thisBallModel.lineDirection.z, TableEdgeType.ArcRightBottomBottom);
            hole = TableHole.RightBottom;
        }
        else if (obj.name.Equals("BottomLeft"))
        {
            angle = Formula.arcCollidePoint(this.gameObject.transform.position.x,
                this.gameObject.transform.position.z,
                thisBallModel.lineDirection.x, thisBallModel.lineDirection.z, TableEdgeType.ArcBottomLeft);
            hole = TableHole.LeftBottom;
        }
        else if (obj.name.Equals("BottomRight"))
        {
            angle = Formula.arcCollidePoint(this.gameObject.transform.position.x,
                this.gameObject.transform.position.z,
                thisBallModel.lineDirection.x, thisBallModel.lineDirection.z, TableEdgeType.ArcBottomRight);
            hole = TableHole.RightBottom;
        }

        //球没有加速度
        if (thisBallModel.angularHorizontal == 0 && thisBallModel.angularVertical == 0)
        {
            // No spin, cushion along x: z is reversed, both parts are scaled by Config.e1, and y
            // is set to Config.ballHigh. For example, (0.3, −0.4) becomes (0.3·e1, 0.4·e1).
            if (angle == 0)
            {
                thisBallModel.lineDirection = new Vector3(Config.e1 * thisBallModel.lineDirection.x, Config
                    .ballHigh, Config.e1 * -thisBallModel.lineDirection.z);
                this.gameObject.transform.GetComponent<Ball>().rebound(Power.TableEdge);

            }
            else if (angle == float.PositiveInfinity)
            {
                thisBallModel.lineDirection = new Vector3(Config.e1 * -thisBallModel.lineDirection.x, Config.ballHigh, Config.e1 * thisBallModel.lineDirection.z);
                this.gameObject.transform.GetComponent<Ball>().rebound(Power.TableEdge);
            }
            else
            {
                // Sloped cushion with slope k = angle: (sinAngle2, cosAngle1) = (1, k)/√(1 + k²)
                // is the unit tangent. v2x is the tangential part and v2y the normal part; the
                // normal part is reversed, both are scaled by Config.e1, and the result is turned
                // back to x and z. Example: k = 1 and velocity (0, −1) give tangential −0.7071 and
                // normal −0.7071, and the result is (−e1, 0).
                var cosAngle1 = angle / Mathf.Sqrt(1 + angle * angle);
                var sinAngle2 = 1 / Mathf.Sqrt(1 + angle * angle);
                var v2x = thisBallModel.lineDirection.x * sinAngle2 + thisBallModel.lineDirection.z * cosAngle1;

                var v2y = thisBallModel.lineDirection.z * sinAngle2 - thisBallModel.lineDirection.x * cosAngle1;

                var v3x = Config.e1 * v2x;
                var v3y = -Config.e1 * v2y;

                var speed2x = v3x * sinAngle2 - v3y * cosAngle1;
                var speed2z = v3x * cosAngle1 + v3y * sinAngle2;

                thisBallModel.lineDirection = new Vector3(speed2x, Config.ballHigh, speed2z);
                this.gameObject.transform.GetComponent<Ball>().rebound(Power.TableEdge);

            }
        }
        // 球速度不为0（用于旁边碰撞）
        else
        {
            var angularSlipSpeed = 0f;

            if (thisBallModel.angularHorizontal != 0)
            {
                // Sign times absolute value, so this equals angularHorizontal / 30.
                angularSlipSpeed = thisBallModel.angularHorizontal / Mathf.Abs(thisBallModel.angularHorizontal) *
                                   Mathf.Abs(thisBallModel.angularHorizontal) / 30;
            }

            var angularAddSpeed = angularSlipSpeed *
                                         (Mathf.Abs(thisBallModel.angularHorizontal) - 5 *
                                             Config.slideTableFriction
                                             * (1 - Config.e1) * Formula.lineSpeed(thisBallModel.lineDirection) / Config.ballDiameter)
                                         * thisBallModel.angularHorizontal / 40;


            // Absolute side spin left after angularAddSpeed is removed; it feeds the spin term
            // vSpeedJJ.
            var vSpeedJ = Mathf.Abs(thisBallModel.angularHorizontal - angularAddSpeed);
            var speed2x = 0f;
            var speed2z = 0f;

            var rate = 1f;
            var spinRate = 1f;
            // Unit tangent rebuilt from angle: (1, 0) for a line along x, (0, 1) for one along z,
            // and (1, k)/√(1 + k²) for slope k.
            if (angle == 0)
            {
                xB = 1;
                zB = 0;
            }
            else if (angle == float.PositiveInfinity)
            {
                xB = 0;
                zB = 1;
            }
            else
            {
                xB = 1 / Mathf.Sqrt(1 + angle * angle);
                zB = angle / Mathf.Sqrt(1 + angle * angle);
            }
            // zs sets the direction of the spin kick along the cushion. It is −1 for a negative
            // slope; otherwise it keeps the value the cushion name gave it, which is 1 unless set
            // to −1 above.
            if (angle < 0)
            {
                zs = -1;
            }

            // v11Speed is the velocity along the tangent, and v12Speed the velocity along the
            // normal (−zB, xB).
            var v11Speed = thisBallModel.lineDirection.x * xB + thisBallModel.lineDirection.z * zB;
            var v12Speed = thisBallModel.lineDirection.x * (-zB) + thisBallModel.lineDirection.z * xB;
            // -speed 可以是n * speed
            var vSpeedJJ = Config.slideTableFriction * angularSlipSpeed *
                           (Config.m * (1 - Config.e1) * Formula.lineSpeed(thisBallModel.lineDirection) +
                            (1 - Config.m) *
                            vSpeedJ * (Config.ballDiameter / 2));

            rate = 1;
            spinRate = 2;
            // Tangential part: restitution plus the spin kick zs · 2 · vSpeedJJ. Normal part:
            // reversed and scaled by Config.e1. rate stays 1. Both are then turned back to x and
            // z.
            var v21Speed = rate * (Config.e1 * v11Speed + zs * spinRate * vSpeedJJ);
            var v22Speed = -rate * (Config.e1) * v12Speed;
            speed2x = v21Speed * xB - v22Speed * zB;
            speed2z = v21Speed * zB + v22Speed * xB;

            // Top or back spin (angularVertical) changes speed along the incoming direction. It is
            // converted from degrees to radians, divided by Config.fixTime, multiplied by the
            // radius and by Config.n, and subtracted along lineDirection over its
            // Formula.lineSpeed.
            speed2x -= Config.n * (thisBallModel.angularVertical * Mathf.PI / 180 / Config.fixTime) * (Config.ballDiameter /
                                                                                                    2) *
                       thisBallModel.lineDirection.x / Formula.lineSpeed(thisBallModel.lineDirection);
            speed2z -= Config.n * (thisBallModel.angularVertical * Mathf.PI / 180 / Config.fixTime) * (Config.ballDiameter /
                                                                                                    2) *
                       thisBallModel.lineDirection.z / Formula.lineSpeed(thisBallModel.lineDirection);

            // The rebound uses up the spin.
            thisBallModel.angularVertical = 0;
            thisBallModel.angularHorizontal = 0;

            // 球速转线速度

            thisBallModel.lineDirection = new Vector3(speed2x, 0, speed2z);
            // Rolling rotation per step for the new speed: speed over radius, converted to
            // degrees, times Config.fixTime.
            thisBallModel.angularVerticalTotal = Formula.lineSpeed(thisBallModel.lineDirection) / (Config.ballDiameter / 2) *
                                                 180 / Mathf.PI * Config.fixTime;

            Formula.angularRotaton(thisBallModel, thisBallModel.lineDirection, thisBallModel.angularHorizontal,
                thisBallModel.angularVerticalTotal);
        }

        // Once the cue ball's first hit has been recorded, this cushion contact is noted through
        // edgeBall.
        if (GameFactory.GetInstance().gamePlayModel.collisionBall != null)
        {
            edgeBall(this.gameObject);
        }
        InitGame.instance.SaveFileTongBu(Application.persistentDataPath, "GameBug.txt", "===EdgeSpeed" + thisBallModel.lineDirection.x + "_" + thisBallModel.lineDirection.z + "_" + obj.name);
        // Velocity is truncated toward zero to five decimals, so 0.1234567 becomes 0.12345 and
        // −0.1234567 becomes −0.12345.
        thisBallModel.lineDirection = new Vector3((int)(thisBallModel.lineDirection.x * 100000) / 100000.0f, thisBallModel.lineDirection.y, (int)(thisBallModel.lineDirection.z * 100000) / 100000.0f);

        ballReboundTime = Config.fixTime;
    }


    //当一个球停在另一个球身上时发出的信号
    private void stayBall(GameObject obj)
    {
        // Separates two balls that overlap while both are stopped, and does nothing while either
        // moves. Between object balls, ball 8 is moved 0.001 toward −x while putBlackBall is set;
        // otherwise this ball steps away from the other. When ball 0 is in the pair, ball 0 moves
        // 0.001 toward −z.
        BallModel stayModel1 = obj.transform.GetComponent<Ball>().ballModel;
        BallModel thisModel = this.transform.GetComponent<Ball>().ballModel;
        //被撞球停止碰撞体
        if (Formula.lineSpeed(stayModel1.lineDirection) <= 0)
        {
            //撞击球未运动
            if (Formula.lineSpeed(thisModel.lineDirection) <= 0)
            {
                if (this.transform.GetComponent<Ball>().ballModel.ballNum != 0 && obj.transform.GetComponent<Ball>().ballModel.ballNum != 0)
                {
                    if (this.gameObject.transform.GetComponent<Ball>().ballModel.ballNum == 8 && GameFactory.GetInstance().gamePlayModel.putBlackBall)
                    {
                        this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x - 0.001f, this.gameObject.transform.position.y, this.gameObject.transform.position.z);

                    }
                    else if (obj.transform.GetComponent<Ball>().ballModel.ballNum == 8 && GameFactory.GetInstance().gamePlayModel.putBlackBall)
                    {
                        obj.transform.position = new Vector3(obj.transform.position.x - 0.001f, obj.transform.position.y, obj.transform.position.z);
                    }
                    else
                    {
                        // A step of 0.01 · Config.fixTime along the unit vector from the other
                        // ball to this one; the other ball's own stay callback moves it the
                        // opposite way.
                        this.gameObject.transform.Translate(new Vector3((this.gameObject.transform.position.x - obj.transform.position.x) / Formula.lineSpeed(this.gameObject.transform.position - obj.transform.position) * 0.01f*Config.fixTime, 0,
                        (this.gameObject.transform.position.z - obj.transform.position.z) / Formula.lineSpeed(this.gameObject.transform.position - obj.transform.position) * 0.01f * Config.fixTime), Space.World);
                    }
                }
                else if (this.transform.GetComponent<Ball>().ballModel.ballNum == 0)
                {
                    this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z - 0.001f);
                }
                else if (obj.transform.GetComponent<Ball>().ballModel.ballNum == 0)
                {
                    obj.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y, obj.transform.position.z - 0.001f);
                }
            }
        }

    }

    /// <summary>
    /// Collides two balls already in contact when the first is at least as fast and they overlap
    /// while still closing in. It then spreads the hit to balls touching either of them, limited by
    /// loop. method only tags the trace line.
    /// </summary>
    private void stayBallTrigger(GameObject targetObj, GameObject obj, string method)
    {
        InitGame.instance.SaveFileTongBu(Application.persistentDataPath, "GameBug.txt", "stayBallTriggerMethod=" + method + "name=" + targetObj.name + "targetObjX=" + targetObj.transform.position.x + "targetObjZ=" + targetObj.transform.position.z
                                                                     + "obj=" + obj.name + "objX=" + obj.transform.position.x + "objZ=" + obj.transform.position.z);
        // loop is the field of the component this call runs on. The nested calls below run on the
        // components of targetObj and obj, so each of those counts its own depth.
        loop++;
        BallModel model1 = targetObj.transform.GetComponent<Ball>().ballModel;
        BallModel model2 = obj.transform.GetComponent<Ball>().ballModel;

        if (Formula.lineSpeed(model1.lineDirection) >= Formula.lineSpeed(model2.lineDirection))
        {
            bool hitNow = false;
            var relativeSpeed = model1.lineDirection * Config.fixTime - model2.lineDirection * Config.fixTime;


            var x0 = targetObj.transform.position.x;
            var z0 = targetObj.transform.position.z;
            var x1 = obj.transform.position.x;
            var z1 = obj.transform.position.z;
            // Same contact-time quadratic as in FixedUpdate, with the coefficients named m
            // (leading), n (linear) and k (constant).
            var m = relativeSpeed.x * relativeSpeed.x + relativeSpeed.z * relativeSpeed.z;
            var n = 2 * ((x0 - x1) * relativeSpeed.x + (z0 - z1) * relativeSpeed.z);
            var k = (x0 - x1) * (x0 - x1) + (z0 - z1) * (z0 - z1) - Config.ballDiameter * Config.ballDiameter;
            float s = 0;
            // Here k < 0 means the balls already overlap. With m > 0 the roots have product k/m <
            // 0, so the smaller root is always negative, and hitNow holds whenever the balls
            // overlap and approach (n < 0).
            if (m > 0 && k < 0 && n < 0)
            {
                s = (-n - Mathf.Sqrt(n * n - 4 * m * k)) / (2 * m);
                if (s <= 0)
                {
                    hitNow = true;
                }
            }

            if (hitNow)
            {
                ballCollision(targetObj, obj, "stayBallTrigger");
                // The hit spreads only while this component's loop is 3 or less. Every ball in
                // targetObj's list is checked against targetObj, then every ball in obj's list
                // except targetObj is checked against obj.
                if (loop <= 3)
                {
                    for (int qq = 0; qq < targetObj.transform.GetComponent<BallTrigger>().ballTigger.Count; qq++)
                    {
                        targetObj.transform.GetComponent<BallTrigger>().stayBallTrigger(targetObj, targetObj.transform.GetComponent<BallTrigger>().ballTigger[qq], "c");

                    }
                    for (int jj = 0; jj < obj.transform.GetComponent<BallTrigger>().ballTigger.Count; jj++)
                    {
                        if(obj.transform.GetComponent<BallTrigger>().ballTigger[jj]!= targetObj)
                        {
                            obj.transform.GetComponent<BallTrigger>().stayBallTrigger(obj, obj.transform.GetComponent<BallTrigger>().ballTigger[jj], "d");

                        }
                    }

                }
            }
        }
        loop--;
    }


    /// <summary>
    /// 计算碰撞
    /// </summary>
    /// <param name="targetObj">撞击球</param>
    /// <param name="obj">被撞球</param>
    public void ballCollision(GameObject targetObj, GameObject obj, string method)
    {
        // Resolves a ball hit between targetObj and obj in one of three ways. If either ball is on
        // a cushion (boundTriggerObj set), the other ball rebounds off that cushion instead. If
        // neither spins, both get new velocities from Formula's v1xx, v1zz, v2xx and v2zz.
        // Otherwise Formula.v1AngularMethod handles the spin.
        BallModel model1 = targetObj.transform.GetComponent<Ball>().ballModel;
        BallModel model2 = obj.transform.GetComponent<Ball>().ballModel;
        InitGame.instance.SaveFileTongBu(Application.persistentDataPath, "GameBug.txt", "method=" + method + "===BallSpeedBefore" + model1.ballNum + "_" + model1.lineDirection.x + "_" + model1.lineDirection.z + "_" + model2.ballNum + "_" + model2.lineDirection.x + "_" + model2.lineDirection.z+
            "pos="+targetObj.transform.position.x+"_"+obj.transform.position.x+"_"+ targetObj.transform.position.z + "_"+obj.transform.position.z);

        // Only targetObj's velocity goes through Formula.retainDecimal, and its y is set to 0.
        model1.lineDirection = new Vector3(Formula.retainDecimal(model1.lineDirection.x), 0,
            Formula.retainDecimal(model1.lineDirection.z));


        // 运动中死球有瞬移问题，当反弹球变死球时，需要反弹一次
        if(targetObj.GetComponent<BallTrigger>().boundTriggerObj != null || obj.GetComponent<BallTrigger>().boundTriggerObj != null)
        {
            if (targetObj.GetComponent<BallTrigger>().boundTriggerObj != null)
            {
                // When both balls touch a cushion, only obj rebounds, off targetObj's cushion;
                // this branch makes no ball-to-ball velocity change.
                obj.GetComponent<BallTrigger>().ballRebound(targetObj.GetComponent<BallTrigger>().boundTriggerObj, "b");
            }
            else if (obj.GetComponent<BallTrigger>().boundTriggerObj != null)
            {
                targetObj.GetComponent<BallTrigger>().ballRebound(obj.GetComponent<BallTrigger>().boundTriggerObj, "c");
            }
        }
            else if (model1.angularHorizontal == 0 && model2.angularHorizontal == 0
                && model1.angularVertical == 0 && model2.angularVertical == 0)
        {
            float model1SpeedX = 0.0f;
            float model1SpeedZ = 0.0f;
            float model2SpeedX = 0.0f;
            float model2SpeedZ = 0.0f;

            // All four components are computed from the velocities and positions before the hit
            // and only then written back, so neither ball's result uses the other's new speed.
            model1SpeedX = Formula.v1xxMethod(model1.lineDirection.x, model1.lineDirection.z, model2.lineDirection.x, model2.lineDirection.z,
                targetObj.transform.position.x, obj.transform.position.x, targetObj.transform.position.z, obj.transform.position.z);
            model1SpeedZ = Formula.v1zzMethod(model1.lineDirection.x, model1.lineDirection.z, model2.lineDirection.x, model2.lineDirection.z,
                targetObj.transform.position.x, obj.transform.position.x, targetObj.transform.position.z, obj.transform.position.z);
            model2SpeedX = Formula.v2xxMethod(model1.lineDirection.x, model1.lineDirection.z, model2.lineDirection.x, model2.lineDirection.z,
                targetObj.transform.position.x, obj.transform.position.x, targetObj.transform.position.z, obj.transform.position.z);
            model2SpeedZ = Formula.v2zzMethod(model1.lineDirection.x, model1.lineDirection.z, model2.lineDirection.x, model2.lineDirection.z,
                targetObj.transform.position.x, obj.transform.position.x, targetObj.transform.position.z, obj.transform.position.z);

            model1.lineDirection = new Vector3(model1SpeedX, model1.lineDirection.y, model1SpeedZ);
            model2.lineDirection = new Vector3(model2SpeedX, model2.lineDirection.y, model2SpeedZ);

            // In this branch power is called on both balls, each given the other.
            targetObj.transform.GetComponent<Ball>().power(Power.Ball, obj);
            obj.transform.GetComponent<Ball>().power(Power.Ball, targetObj);
        }
        else
        {
            Formula.v1AngularMethod(model1.lineDirection.x, model1.lineDirection.z,
                model2.lineDirection.x, model2.lineDirection.z,
                targetObj.transform.position.x, obj.transform.position.x, targetObj.transform.position.z, obj.transform.position.z, model1, model2);


            // In the spin branch, only model1's rotation is recomputed here.
            Formula.angularRotaton(model1, model1.lineDirection, model1.angularHorizontal,
                model1.angularVerticalTotal);

            // In the spin branch, power runs only on obj.
            obj.transform.GetComponent<Ball>().power(Power.Ball, targetObj);
        }
        InitGame.instance.SaveFileTongBu(Application.persistentDataPath, "GameBug.txt", "===BallSpeed" + model1.ballNum + "x_" + model1.lineDirection.x + "z_" + model1.lineDirection.z + "num_" + model2.ballNum + "x_" + model2.lineDirection.x + "z_" + model2.lineDirection.z
            +"pos="+targetObj.transform.position.x+"_"+targetObj.transform.position.z +"="+obj.transform.position.x +"_"+ obj.transform.position.z);
    }


    //进洞信号
    public void potBall(GameObject obj)
    {

        // obj is added to the pot list only while it is still in ballDic.
        if (GameFactory.GetInstance().ballDic.ContainsValue(obj))
        {
            GameFactory.GetInstance().gamePlayModel.potBall.Add(obj);
        }
    }


    private void edgeBall(GameObject obj)
    {
        GamePlayModel gamePlayModel = GameFactory.GetInstance().gamePlayModel;
        // A cushion touch by the cue ball counts only while serveCueBall is set.
        if (!gamePlayModel.serveCueBall && obj.GetComponent<Ball>().ballModel.ballType == PoolEightBallSort.CueBall)
        {
            return;
        }
        if (gamePlayModel.collisionBall != null)
        {
            // Each ball is listed at most once.
            if (!gamePlayModel.edgeBallNum.Contains(obj))
            {
                gamePlayModel.edgeBallNum.Add(obj);
            }
        }
    }
}
