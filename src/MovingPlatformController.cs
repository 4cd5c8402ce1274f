/*
 * Moves a platform back and forth between two end points and carries characters standing on it.
 * StartMove sets the ends and starts the motion. Update steps toward the current end at speed
 * units per second; on arrival a coroutine pauses for waitMove seconds and then flips direction.
 * An enemy or the player entering the trigger is told to stick to the ground. While they stay,
 * they get the platform's position every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovingPlatformController : MonoBehaviour
{
    private Vector3 leftPos;

    private Vector3 rightPos;

    private bool isMoving;

    private bool isMovingLeft;

    public float waitMove = 1f;

    public float speed = 1f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!isMoving) return;

        float step = speed * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, (isMovingLeft)? leftPos : rightPos, step);

        // Exact equality holds because MoveTowards lands on the target once it is within one step.
        // The coroutine clears isMoving before its first yield, so each arrival starts only one
        // wait.
        if (transform.position == ((isMovingLeft) ? leftPos : rightPos)) {
            StartCoroutine(waitToMove());
        }
    }

    /// <summary>
    /// px and psx go through the JS-pixel conversion, with 120 per psx unit; e.g. psx 3 gives
    /// trackWidth 360, so the ends are px ∓ 120, covering the width minus one unit.
    /// </summary>
    public void StartMove(float px, float psx, bool isLeft) {
        this.isMovingLeft = isLeft;
        
        float tileWidth = 120;
        
        float trackWidth = psx * tileWidth;

        leftPos = new Vector3(Common.ConvertJSPXtoUnityPoint(px - trackWidth / 2f + tileWidth / 2f, true), transform.position.y);
        rightPos = new Vector3(Common.ConvertJSPXtoUnityPoint(px + trackWidth / 2f - tileWidth / 2f, true), transform.position.y);

        isMoving = true;
    }

    private IEnumerator waitToMove() {
        isMoving = false;

        yield return new WaitForSeconds(this.waitMove);

        this.isMovingLeft = !this.isMovingLeft;

        isMoving = true;
    }


    private void OnTriggerEnter2D(Collider2D col)
    {
        ReturnSet r = Common.CheckCollider(col, ColliderType.Enemy, ColliderType.Player);

        if (r.result == false) return;

        ((GameObject)r.resultObject).GetComponent<CommonCharacter>().StickyGround();
    }

    private void OnTriggerStay2D(Collider2D col)
    {
        ReturnSet r = Common.CheckCollider(col, ColliderType.Enemy, ColliderType.Player);

        if (r.result == false) return;

        ((GameObject)r.resultObject).GetComponent<CommonCharacter>().StickyGroundUpdate(transform.position);
    }
}
