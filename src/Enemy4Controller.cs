/*
 * A wheeled enemy that patrols. Each frame it moves horizontally at speed and spins its circleLeg
 * to match, unless it is waiting. When grounded and the line cast toward the ground-check point
 * ahead finds no Ground layer, it waits waitTime seconds and then reverses direction.
 * isResetCalled stops that check from starting a second wait while one is pending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Enemy4Controller : CommonEnemyController
{
    public GameObject circleLeg;
    public float rotateSpeed = 250f;
    public float waitTime = 2f;
    public float speed = 1f;

    public bool isMovingLeft = false;

    private bool isWaiting = false;
    private bool isResetCalled = false;

    public override void _Update()
    {
    	base._Update();
    	checkNextPosition();

    	if (isWaiting)
    		return;

    	var step =  speed * Time.deltaTime;
    	// The target 5 units ahead only sets the direction; MoveTowards caps each move at step.
    	// For example, speed 1 at 60 fps moves about .017 units per frame.
    	transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x + (isMovingLeft ? -5f : 5f), transform.position.y), step);
        
        // Moving left spins the leg counter-clockwise (positive z), and moving right spins it
        // clockwise.
        circleLeg.transform.Rotate(new Vector3(0, 0, (isMovingLeft ? 1 : -1) * rotateSpeed) * Time.deltaTime);
    }

    public override void StartCharacterRandom()
    {
    }

    IEnumerator resetActivity()
    {
    	isWaiting = true;
		isResetCalled = true;
    	yield return new WaitForSeconds(waitTime);
		isMovingLeft = !isMovingLeft;
		isWaiting = false;
		isResetCalled = false;
    }

    private void checkNextPosition()
    {
    	if (!grounded)
    		return;
    	if (!IsContinueMove(isMovingLeft) && !isResetCalled)
		{
			StartCoroutine(resetActivity());
		}
    }

    private bool IsContinueMove(bool isLeft)
    {
    	// The layer mask 1 << layer limits the cast to the Ground layer. The back check is used
    	// when moving left and the front check when moving right.
    	return Physics2D.Linecast(transform.position, isLeft ? groundCheckBack.position : groundCheckFront.position, 1 << LayerMask.NameToLayer("Ground"));
    }

    /// <summary>
    /// Only reverses the patrol direction; it does not start the wait.
    /// </summary>
    public override void Flip()
    {
    	isMovingLeft = !isMovingLeft;
    }
}
