/*
 * When a player or enemy with its tongue flag set enters this trigger, releases it with TongueDone
 * and ends the parent ally's hook.
 */
using UnityEngine;
using UnityEngine.UI;

public class StopObject: MonoBehaviour 
{
	public GameObject parentAlly;

	void OnTriggerEnter2D(Collider2D col)
    {
		stopObject(col);
    }

    private void stopObject(Collider2D col)
    {
    	var retVal = Common.CheckCollider(col, new ColliderType[] { ColliderType.Enemy, ColliderType.Player});

    	if (!retVal.result)
    		return;
    	
    	if (!((GameObject)retVal.resultObject).GetComponent<CommonCharacter>().isTongue)
			return;

		((GameObject)retVal.resultObject).GetComponent<CommonCharacter>().TongueDone();
		// parentAlly must carry an Ally3Controller for this call to succeed.
		parentAlly.GetComponent<Ally3Controller>().EndHook();
    }
}
