/*
 * An enemy with no action of its own. Each physics step it shows idle on the ground unless it is
 * in the tongue or action state, and shows falling in the air unless it is already normal.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemy1Controller : CommonEnemyController
{
    override public void _FixedUpdate()
    {
        CheckGrounded();
		if (grounded)
		{
			if (currentAnimStatus != AnimStatus.Tongue && currentAnimStatus != AnimStatus.Action)
			{
				Idle();
			}
		}
		else
		{
			if (currentAnimStatus != AnimStatus.Normal)
			{
				AnimFalling();
			}
		}
    }
}
