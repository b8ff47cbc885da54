/*
 * Serves as the base character controller. Public Allowed flags are permissions, protected flags
 * track the current action, and the isCan properties combine both. Actions come in pairs: a start
 * method, then a Complete method that clears the state, e.g. SitDown with SitDownComplete and
 * StandUp with StandUpComplete. Update reads input, pushes every state flag to the Animator and
 * copies the Rigidbody2D velocity.
 */
using UnityEngine;
public class Hero : MonoBehaviour
{
    #region Controll vars
    /// <summary>
    /// Start sets every permission to true; subclasses turn them off, e.g. to freeze the hero on
    /// victory.
    /// </summary>
    public bool IsAllowedSitDown, IsAllowedMove, IsAllowedStay, IsAllowedHit, IsAllowedDie;
    protected bool isCanSitDown
    {
        get { return IsAllowedSitDown && !isDieting; }
    }
    protected bool isCanMove
    {
        // Moving and idling are blocked during any sit, stand, hit or death state, while sitting
        // down and hitting check only for death.
        get { return IsAllowedMove && !isSitingDown && !isSit && !isStandingUp && !isHiting && !isDieting; }
    }
    protected bool isCanStay
    {
        get { return IsAllowedStay && !isSitingDown && !isSit && !isStandingUp && !isHiting && !isDieting; }
    }
    protected bool isCanHit
    {
        get { return IsAllowedHit && !isDieting; }
    }
    protected bool isCanDie
    {
        get { return IsAllowedDie; }
    }
    #endregion

    #region Speed vars
    public float MaxSpeed = 4f, MaxSuperSpeed = 10f;
    protected float speed;
    #endregion

    #region Animation vars
    protected Animator anim;
    protected bool isStay, isRun;
    protected bool isSitingDown, isSit, isStandingUp, isHiting, isDieting, isVictory;
    #endregion

    #region Physics vars
    protected bool isFacingRight = true;
    public Vector2 Velocity = new Vector2();
    #endregion

    protected void Start()
    {
        anim = GetComponent<Animator>();
        speed = MaxSpeed;

        IsAllowedSitDown = true;
        IsAllowedMove = true;
        IsAllowedStay = true;
        IsAllowedHit = true;
        IsAllowedDie = true;
    }

    #region Basic methods

    protected virtual void InputEvents()
    {
        if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow))
        {
            SitDown();
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            Hit();
        }

        if (Input.GetKeyDown(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.RightShift))
        {
            EnableSuperSpeed();
        }
        if (Input.GetKeyUp(KeyCode.LeftShift) || Input.GetKeyUp(KeyCode.RightShift))
        {
            DisableSuperSpeed();
        }

        if (Input.GetAxis("Horizontal") != 0)
        {
            Move(Input.GetAxis("Horizontal"));
        }
    }
    protected virtual void InputEventsForDebug() { }
    protected virtual void EnableSuperSpeed() { speed = MaxSuperSpeed; }
    protected virtual void DisableSuperSpeed() { speed = MaxSpeed; }
    /// <summary>
    /// Stops horizontal motion and cancels any stand-up in progress.
    /// </summary>
    public virtual void SitDown() { if (isCanSitDown) { isSitingDown = true; StopMove(); isStandingUp = false; } }
    /// <summary>
    /// Finishing a sit immediately begins standing up, so a sit is a single down-and-up cycle.
    /// </summary>
    protected virtual void SitDownComplete() { isSit = true; isSitingDown = false; StandUp(); }
    public virtual void StandUp()
    {
        isSitingDown = false;
        if (isSit)
        {
            isStandingUp = true;
            isSit = false;
        }
        UpdateAnimation();
    }
    protected virtual void StandUpComplete() { isStandingUp = false; UpdateAnimation(); }
    public virtual void Hit() { if (isCanHit) { StopMove(); isHiting = true; } }
    protected virtual void HitCompleted() { isHiting = false; }
    /// <summary>
    /// Clearing IsAllowedDie makes death a one-time event.
    /// </summary>
    protected virtual void Die() { if (isCanDie) { isDieting = true; IsAllowedDie = false; } }
    protected virtual void DieCompleted() { isDieting = false;}
    public virtual void Move(float spd)
    {
        if (isCanMove)
        {
            // The input axis is multiplied by the current speed, e.g. 0.5 × MaxSpeed 4 = 2, or 5
            // with Shift held (MaxSuperSpeed 10). Vertical velocity is kept, and moving against
            // the facing flips the sprite.
            float velocity = speed * spd;
            GetComponent<Rigidbody2D>().velocity = new Vector2(velocity, GetComponent<Rigidbody2D>().velocity.y);
            if ((velocity > 0f && !isFacingRight) || (velocity < 0f && isFacingRight)) { Flip(); }
        }
    }
    protected virtual void StopMove() { GetComponent<Rigidbody2D>().velocity = new Vector2(0f, GetComponent<Rigidbody2D>().velocity.y); }
    protected virtual void Update()
    {
        InputEvents();
        if (Debug.isDebugBuild) { InputEventsForDebug(); }
        UpdateAnimation();
        // Copied after UpdateAnimation, so the animation uses the previous frame's velocity.
        Velocity = GetComponent<Rigidbody2D>().velocity;
    }
    protected virtual void FixedUpdate() { }

    /// <summary>
    /// Обновляет переменные класса Anim, какие должны на данный момент.
    /// </summary>
    protected virtual void UpdateAnimation()
    {
        isStay = Velocity.x == 0f && isCanStay;
        isRun = Mathf.Abs(Velocity.x) > 0f && isCanMove;

        anim.SetBool("isStay", isStay);
        anim.SetBool("isRun", isRun);
        anim.SetBool("isSitingDown", isSitingDown);
        anim.SetBool("isSit", isSit);
        anim.SetBool("isStandingUp", isStandingUp);
        anim.SetBool("isHiting", isHiting);
        anim.SetBool("isDieting", isDieting);
        anim.SetBool("isVictory", isVictory);
    }
    /// <summary>
    /// Mirrors the sprite by negating the x scale.
    /// </summary>
    protected virtual void Flip() { isFacingRight = !isFacingRight; Vector3 scale = transform.localScale; scale.x *= -1; transform.localScale = scale; }
    #endregion
}
