/*
 * Lets an ally toggle between a normal shape and a transformed shape. Each click hops it upward
 * and swaps both its own box collider and a second object's box collider between their stored
 * original sizes and a fixed 1.29 by .35 size. The isNormal flag records the current shape, and
 * isTransforming blocks further clicks for waitTransform seconds. Transform() switches straight to
 * the transformed shape without the hop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Ally5Controller : CommonAllyController
{
	public float jumpForce = 100f;
    public GameObject box2dGameObject;

    private bool isTransforming;
    private bool isNormal = true;
    private BoxCollider2D box2d;
    /// <summary>
    /// Captured in _Start before any change so the normal shape can be restored. The two colliders
    /// may start with different sizes, so each size is kept separately.
    /// </summary>
    private Vector2 originalBoxColliderSize;
    private Vector2 originalBoxColliderGameObjectSize;
    
   	private Vector2 transformBoxColliderSize = new Vector2(1.29f, .35f);
   	
    public float waitTransform = .5f;

    override public void _Start()
    {
    	base._Start();

    	box2d = GetComponent<BoxCollider2D>();
    	originalBoxColliderSize = box2d.size;
    	originalBoxColliderGameObjectSize = box2dGameObject.GetComponent<BoxCollider2D>().size;
    }

    /// <summary>
    /// Both inner branches are empty, so the physics step only refreshes grounded and never changes
    /// the animation.
    /// </summary>
    override public void _FixedUpdate()
    {
        CheckGrounded();
		if (grounded)
		{
			if (currentAnimStatus != AnimStatus.Tongue && currentAnimStatus != AnimStatus.Action && !isTransforming)
			{
			}
		}
		else
		{
			if (currentAnimStatus != AnimStatus.Normal && !isTransforming)
			{
			}
		}
    }

    /// <summary>
    /// Left empty, so no random behaviour is started for this ally.
    /// </summary>
    public override void StartCharacterRandom()
    {
    }

    override public void _OnMouseDown()
    {
    	if (isTransforming)
    	{
    		return;
    	}

    	isTransforming = true;
    	StartCoroutine(goingTransform());
    }

    IEnumerator goingTransform()
    {
    	rb2d.AddForce(new Vector2(0, jumpForce));
		
		// Example: the first click from normal plays the action and sets both colliders to 1.29 by
		// .35. The next click accepted after .5 s ends the action and restores the original sizes.
		if (isNormal)
	   	{
	   		AnimAction();
	   		box2d.size = transformBoxColliderSize;
            box2dGameObject.GetComponent<BoxCollider2D>().size = transformBoxColliderSize;
	   		isNormal = false;
	   	}
	   	else
	   	{
	   		AnimActionDone();
	   		box2d.size = originalBoxColliderSize;
	   		box2dGameObject.GetComponent<BoxCollider2D>().size = originalBoxColliderGameObjectSize;
	   		isNormal = true;
	   	}

   		yield return new WaitForSeconds(waitTransform);
   		isTransforming = false;
   	}

   	public bool IsNormal()
   	{
   		return isNormal;
   	}

   	public void Transform()
   	{
   		StartCoroutine(quickTransform());
   	}

   	/// <summary>
   	/// Unlike the click path, this neither checks isNormal nor sets isTransforming. Calling it when
   	/// already transformed just reapplies the same sizes.
   	/// </summary>
   	IEnumerator quickTransform()
   	{
   		yield return new WaitForSeconds(.01f);
   		AnimAction();
	   	box2d.size = transformBoxColliderSize;
        box2dGameObject.GetComponent<BoxCollider2D>().size = transformBoxColliderSize;
	   	isNormal = false;
   	}
}
