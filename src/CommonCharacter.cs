/*
 * Base behaviour shared by characters: it caches its physics, sprite, animator and collider
 * components, then each physics step checks for ground and picks an animation state. Unity's
 * message methods call virtual underscore-prefixed hooks so subclasses can extend them. A
 * coroutine flips isRandom on a timer so idle characters alternate between Stand and Waiting.
 * AnimTongue and TongueDone must be called in that order, since the second restores the velocity
 * the first saved. Falling below y = -3.5 drops the character out once and reports it to
 * GameManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CommonCharacter : MonoBehaviour
{
    public enum AnimStatus
    {
        /// <summary>
        /// Normal is an alias of None, the default value of currentAnimStatus; while the status is
        /// None, being airborne does not switch it to Falling.
        /// </summary>
        None, Normal = None,
        Stand,
        Waiting,
        Action,
        Tongue,
        Falling,
        ActionDone
    }

    public Transform groundCheckBack;
    public Transform groundCheckFront;
    public GameObject teleportCircle;
    public GameObject groundChecker;
    public float waitIdle = 5f;
    public float waitRandom = 2f;

    [HideInInspector]
    public bool isRandom;
    [HideInInspector]
    public bool isFacingLeft;
    [HideInInspector]
    public bool grounded;
    [HideInInspector]
    public AnimStatus lastAnimStatus;
    [HideInInspector]
    public AnimStatus currentAnimStatus;
    [HideInInspector]
    public Rigidbody2D rb2d;
    [HideInInspector]
    public SpriteRenderer spriteRdr;
    [HideInInspector]
    public Animator anim;
    [HideInInspector]
    public BoxCollider2D bc2d;
    [HideInInspector]
    public Vector2 lastVelocity;
    [HideInInspector]
    public bool isTongue;

    private Vector3 stickyGroundDistance;
    private bool isDropOut;

    // Use this for initialization
    void Start()
    {
        _Start();
    }
    public virtual void _Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        spriteRdr = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();
        bc2d = GetComponent<BoxCollider2D>();
        StartCharacterRandom();
    }

    // Update is called once per frame
    void Update()
    {
        // This is checked every frame, but DropOut's own flag makes the report happen once.
        if (transform.position.y < -3.5f)
        {
            DropOut();
        }
        _Update();
    }
    public virtual void _Update()
    {

    }
    void LateUpdate()
    {
        _LateUpdate();
    }
    public virtual void _LateUpdate()
    {

    }

    void FixedUpdate()
    {
        _FixedUpdate();
    }
    public virtual void _FixedUpdate()
    {
        CheckGrounded();
        if (isTongue)
        {
            return;
        }
        if (grounded)
        {
            // Action and Tongue keep running while grounded; any other status, ActionDone
            // included, is replaced by Idle on the next physics step.
            if (currentAnimStatus != AnimStatus.Tongue && currentAnimStatus != AnimStatus.Action)
            {
                Idle();
            }
        }
        else
        {
            if (currentAnimStatus != AnimStatus.None)
            {
                AnimFalling();
            }
        }
    }

    public virtual void Idle()
    {
        if (isRandom)
        {
            AnimWaiting();
        }
        else
        {
            AnimStand();
        }
    }

    public virtual void AnimStand()
    {
        if (isTongue)
        {
            return;
        }
        SetAnimStatus(AnimStatus.Stand);
        rb2d.isKinematic = false;
    }

    public virtual void AnimWaiting()
    {
        if (isTongue)
        {
            return;
        }
        SetAnimStatus(AnimStatus.Waiting);
        rb2d.isKinematic = false;
    }

    public virtual void AnimAction()
    {
        SetAnimStatus(AnimStatus.Action);
        rb2d.isKinematic = false;
    }

    public virtual void AnimActionDone()
    {
        SetAnimStatus(AnimStatus.ActionDone);
        rb2d.isKinematic = false;
    }

    public virtual void AnimFalling()
    {
        SetAnimStatus(AnimStatus.Falling);
        rb2d.isKinematic = false;
    }

    public virtual void AnimTongue(bool isTongueMoveLeft, float speed)
    {
        isTongue = true;
        SetAnimStatus(AnimStatus.Tongue);
        rb2d.isKinematic = true;
        lastVelocity = rb2d.velocity;
        // Kinematic stops gravity and forces, so the body glides at this set velocity: positive x
        // when isTongueMoveLeft is true, negative otherwise.
        rb2d.velocity = new Vector2((isTongueMoveLeft ? 1 : -1) * speed, 0);
    }

    public virtual void TongueDone()
    {
        isTongue = false;
        rb2d.isKinematic = false;
        rb2d.velocity = lastVelocity;
        Idle();
    }

    public virtual void PushExplosion(bool isLeft, float explosionForce)
    {
        rb2d.AddForce(new Vector2((isLeft ? -1 : 1) * explosionForce, 0));
    }

    public virtual void ShowTeleportCircle(bool isSelected = true)
    {
        if (teleportCircle != null)
        {
            teleportCircle.SetActive(isSelected);
        }
    }

    public virtual void StickyGround()
    {
        stickyGroundDistance = Vector3.zero;
    }

    /// <summary>
    /// A zero offset means none is recorded yet (StickyGround resets it), so the first call stores
    /// the distance to the ground, and later calls hold the character at that distance while it is
    /// grounded and not in Action.
    /// </summary>
    public virtual void StickyGroundUpdate(Vector3 groundPosition)
    {
        if (stickyGroundDistance == Vector3.zero)
        {
            stickyGroundDistance = transform.position - groundPosition;
        }
        else if (grounded && currentAnimStatus != AnimStatus.Action)
        {
            transform.position = groundPosition + stickyGroundDistance;
        }
    }

    public virtual void StartCharacterRandom()
    {
        StartCoroutine(characterRandom());
    }
    IEnumerator characterRandom()
    {
        while (true)
        {
            // With the defaults, isRandom is false for 5 s, then true for 2 s, repeating until the
            // object is destroyed.
            yield return new WaitForSeconds(waitIdle);
            isRandom = true;
            yield return new WaitForSeconds(waitRandom);
            isRandom = false;
        }
    }

    public virtual void SetAnimStatus(AnimStatus status)
    {
        // The animator integer is written on every call, but the last and current status only
        // shift on a change, so lastAnimStatus keeps the previous distinct status.
        anim.SetInteger("status", (int)status);
        if (status == currentAnimStatus)
        {
            return;
        }
        lastAnimStatus = currentAnimStatus;
        currentAnimStatus = status;
    }

    public virtual void Flip()
    {
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
        isFacingLeft = !isFacingLeft;
    }

    public virtual bool CheckGrounded(bool isReturnValueOnly = false)
    {
        // Two linecasts run from the pivot to the back and front check points against the Ground
        // layer; either hit counts as grounded.
        bool isGrounded = Physics2D.Linecast(transform.position, groundCheckBack.position, 1 << LayerMask.NameToLayer("Ground"))
                                || Physics2D.Linecast(transform.position, groundCheckFront.position, 1 << LayerMask.NameToLayer("Ground"));
        // check alternative grounder
        if (!isGrounded && groundChecker != null)
        {
            isGrounded = groundChecker.GetComponent<GroundChecker>().IsGrounded();
        }
        // isReturnValueOnly lets callers query the ground without changing the stored grounded
        // flag.
        if (!isReturnValueOnly)
        {
            grounded = isGrounded;
        }
        return isGrounded;
    }

    public virtual void DropOut()
    {
        if (isDropOut)
        {
            return;
        }
        isDropOut = true;
        rb2d.isKinematic = true;
        GameManager.Instance.GameObjectDropOut(this.gameObject);
        Destroy(gameObject, 1f);
    }
}
