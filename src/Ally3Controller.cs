/*
 * Gives an ally a tongue hook. A tap sets isHooking and, after .3 s, activates and starts the
 * tongue object. The hook ends through EndHook, which ends the action animation and retracts the
 * tongue; this file calls it when a player or enemy with its tongue flag set touches this ally's
 * trigger. While hooking, the physics step leaves the animation alone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Ally3Controller : CommonAllyController
{
    public AudioClip audioHooking;
	private bool isHooking;
	public float waitTongue = .5f;
	public float tongueSpeed = 10f;
    public GameObject tongue;

    override public void _Start()
    {
    	base._Start();
    }

    override public void _FixedUpdate()
    {
        CheckGrounded();
		if (grounded)
		{
			if (currentAnimStatus != AnimStatus.Tongue && !isHooking)
			{
				Idle();
			}
		}
		else
		{
			if (currentAnimStatus != AnimStatus.Normal && !isHooking)
			{
				AnimFalling();
			}
		}
    }

    /// <summary>
    /// Acts only while hooking: a touching enemy or player whose isTongue is set is released with
    /// TongueDone, and then the hook ends.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
    	if (!isHooking)
    		return;
    	
    	var retVal = Common.CheckCollider(col, new ColliderType[] { ColliderType.Enemy, ColliderType.Player});

    	if (retVal.result)
    	{
    		if (((GameObject)retVal.resultObject).GetComponent<CommonCharacter>().isTongue)
    		{
    			((GameObject)retVal.resultObject).GetComponent<CommonCharacter>().TongueDone();

    			EndHook();	
    		}	
    	}
    }

    public override void AnimAction()
   	{
   		if (isHooking)
   			return;
   		isHooking = true;
   		base.AnimAction();
   		
   		StartCoroutine(doHooking());
   	}

   	IEnumerator doHooking()
   	{
   		// Nothing in this coroutine clears isHooking, so it stays true until EndHook runs.
   		yield return new WaitForSeconds(.3f);
        SoundManager.Instance.PlaySingle(audioHooking);
        tongue.SetActive(true);
   		tongue.GetComponent<TongueController>().StartTongue();
   	}

   	public void EndHook()
   	{
   		// The guard makes repeated calls harmless, because a second call finds isHooking false and
   		// does nothing.
   		if (isHooking)
   		{
   			AnimActionDone();
   			isHooking = false;
   			tongue.GetComponent<TongueController>().EndTongue();
   		}
   	}

   	public bool IsHooking()
   	{
   		return isHooking;
   	}
}
