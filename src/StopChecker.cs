/*
 * Reports through IsStucked whether its trigger touches an enemy, a box or a player, using
 * Common.CheckCollider to classify colliders.
 */
using UnityEngine;
using UnityEngine.UI;

public class StopChecker : MonoBehaviour
{
    private int objectCounter = 0;

    void OnTriggerEnter2D(Collider2D col)
    {
    	var retVal = Common.CheckCollider(col, new ColliderType[] { ColliderType.Enemy, ColliderType.Box, ColliderType.Player});
    	
    	if (retVal.result)
    	{
    		objectCounter = 1;
    	}
    }

    void OnTriggerStay2D(Collider2D col)
    {
    	var retVal = Common.CheckCollider(col, new ColliderType[] { ColliderType.Enemy, ColliderType.Box, ColliderType.Player});
    	
    	if (retVal.result)
    	{
    		objectCounter = 1;
    	}
    }

    void OnTriggerExit2D(Collider2D col)
    {
    	var retVal = Common.CheckCollider(col, new ColliderType[] { ColliderType.Enemy, ColliderType.Box, ColliderType.Player});
    	
    	if (retVal.result)
    	{
    		// Like a flag rather than a count: one matching collider leaving clears it even while
    		// another is still inside, until the next stay event sets it again.
    		objectCounter = 0;
    	}
    }

    public bool IsStucked()
    {
        return (objectCounter > 0);
    }
}
