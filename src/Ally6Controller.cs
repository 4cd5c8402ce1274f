/*
 * Gives an ally a swap-teleport action. A tap asks the TeleportCircle to trade places with the
 * nearest tracked character. The action animation plays only if a swap actually happened.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ally6Controller : CommonAllyController
{
    public GameObject teleportHandler;

    private bool isTeleporting = false;
   
    public float waitTeleport = .5f;
   
   	public override void AnimAction()
   	{
   		if (isTeleporting)
   			return;

		isTeleporting = teleportHandler.GetComponent<TeleportCircle>().Teleport();

		if (!isTeleporting)
			return;

   		base.AnimAction();
   		isTeleporting = false;
   	}
}
