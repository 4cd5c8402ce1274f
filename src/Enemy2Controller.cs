/*
 * An enemy that jumps on a loop. After each waitIdle pause it enters the action pose, jumps .2 s
 * later, shows falling .2 s after that, and ends the action after waitRandom. While airborne, the
 * physics step leaves the action and action-done states alone, so the loop's poses are kept.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Enemy2Controller : CommonEnemyController
{

    public override void StartCharacterRandom()
    {
        StartCoroutine(goingJump());
    }

    IEnumerator goingJump()
    {
        // The loop never exits. One cycle lasts waitIdle + .4 + waitRandom seconds.
        while (true)
        {
            yield return new WaitForSeconds(waitIdle);
            AnimAction();
            yield return new WaitForSeconds(.2f);
            rb2d.AddForce(new Vector2(0, jumpForce));
            yield return new WaitForSeconds(.2f);
            AnimFalling();
            yield return new WaitForSeconds(waitRandom);
            AnimActionDone();
        }
    }

    override public void _FixedUpdate()
    {
        CheckGrounded();
        if (grounded)
        {
            if (currentAnimStatus != AnimStatus.Tongue &&
                currentAnimStatus != AnimStatus.Action)
            {
                Idle();
            }
        }
        else
        {
            if (currentAnimStatus != AnimStatus.Normal &&
                currentAnimStatus != AnimStatus.Action &&
                currentAnimStatus != AnimStatus.ActionDone)
            {
                AnimFalling();
            }
        }

    }
}
