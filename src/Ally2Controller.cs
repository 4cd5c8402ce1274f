/*
 * Gives an ally a jump-and-shoot action. A tap starts a coroutine that jumps, waits, fires one
 * bullet from the left spawn and one from the right, and then ends the action animation. The
 * isJumping flag blocks repeat taps. It also keeps the physics step from forcing idle or falling
 * animations until the whole sequence has finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Ally2Controller : CommonAllyController
{
	private bool isJumping;
	public float jumpForce = 300f;
    public AudioClip audioJump;

    public Transform shootSpawnLeft;
    public Transform shootSpawnRight;
    public Rigidbody2D bullet;
    public AudioClip audioShoot;
	public float waitShoot = 3f;

    public float bulletSpeed = 3f;

    /// <summary>
    /// Runs each physics step. While the jump sequence is active it leaves the animation alone, so
    /// the action pose is not replaced by idle or falling.
    /// </summary>
    override public void _FixedUpdate()
    {
        CheckGrounded();
		if (grounded)
		{
			if (currentAnimStatus != AnimStatus.Tongue && !isJumping)
			{
				Idle();
			}
		}
		else
		{
			if (currentAnimStatus != AnimStatus.Normal && !isJumping)
			{
				AnimFalling();
			}
		}
    }

   	public override void AnimAction()
   	{
   		if (isJumping)
   			return;
   		isJumping = true;
   		base.AnimAction();

   		StartCoroutine(doJump());
   	}

   	IEnumerator doJump()
   	{
   		rb2d.AddForce(new Vector2(0, jumpForce));
        SoundManager.Instance.PlaySingle(audioJump);
		// With waitShoot 3, the bullets fire 3 s after the jump, the action ends at 5.9 s and
		// isJumping clears at 6 s.
		yield return new WaitForSeconds(waitShoot);
        SoundManager.Instance.PlaySingle(audioShoot);
        Rigidbody2D bulletInstanceLeft = Instantiate(bullet, shootSpawnLeft.position, Quaternion.identity);
        // The left spawn passes true and the right spawn false, so the two bullets differ only in
        // that flag and their spawn point.
        bulletInstanceLeft.GetComponent<BulletController>().StartBullet(bulletSpeed, true);

        Rigidbody2D bulletInstanceRight = Instantiate(bullet, shootSpawnRight.position, Quaternion.identity);
        bulletInstanceRight.GetComponent<BulletController>().StartBullet(bulletSpeed, false);

        // During the .1 s gap between ending the action and clearing isJumping, _FixedUpdate still
        // does not switch to idle or falling.
        yield return new WaitForSeconds(waitShoot - .1f);
        AnimActionDone ();

        yield return new WaitForSeconds(.1f);
        isJumping = false;
   	}

   	public bool IsJumping()
   	{
   		return isJumping;
   	}
}
