/*
 * An enemy that hops in place while isRandom is set. Idle() sets that flag instead of changing the
 * animation, and a push jump clears it so the falling animation is allowed again. The coroutine
 * checks the flag every waitRandom seconds. During the first half of each hop, isAllowToPushJump
 * is false, so push jumps are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Enemy3Controller : CommonEnemyController
{
	public float miniJumpForce = 100f;

    [HideInInspector]
    public bool isAllowToPushJump = true;

    public override void Idle()
    {
        isRandom = true;
    }

    public override void AnimFalling()
    {
        if (!isRandom)
        {
            base.AnimFalling();
        }
    }

    public override void PushJump(bool isLeft)
    {
        if (isAllowToPushJump)
        {
            // isLeft picks the sign of the horizontal force. With pushForce p, a left push adds
            // (-p, jumpForce) and a right push adds (p, jumpForce).
            rb2d.AddForce(new Vector2((isLeft ? -1 : 1) * pushForce, jumpForce));
			isRandom = false;
        }
    }

    public override void StartCharacterRandom()
    {
        StartCoroutine(characterRandom());
    }

    IEnumerator characterRandom()
    {
        while (true)
        {
        	if (isRandom)
        	{
	            AnimAction();
				yield return new WaitForSeconds(.25f);
				// Each cycle has two mini jumps: one on entering the action pose and one on
				// leaving it.
				rb2d.AddForce(new Vector2(0, miniJumpForce));
				isAllowToPushJump = false;
	            yield return new WaitForSeconds(waitRandom);
	            AnimActionDone();
				yield return new WaitForSeconds(.25f);
				rb2d.AddForce(new Vector2(0, miniJumpForce));
				isAllowToPushJump = true;
				AnimStand();
	            yield return new WaitForSeconds(waitIdle);
        	}
        	else
        	{
	            yield return new WaitForSeconds(waitRandom);
        	}
        }
    }
}
