/*
 * Makes a floor tile shake and then fall once an enemy or player enters its trigger. The trigger
 * sets isDropping, which makes Update jitter the tile around its starting position. It also starts
 * a coroutine that, after waitDrop seconds, turns on physics and disables the box collider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyFloorController : MonoBehaviour
{
    private Rigidbody2D rb2d;

	private BoxCollider2D bc2d;

	public float waitDrop = 1.0f;

	private bool isDropping;

    Vector3 originalPosition;

    Vector2 sineStrength = new Vector2 (0.01f, 0f);

    float speed = 50;

    bool isReverseX;
    bool isReverseY;

    // Use this for initialization
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();

		bc2d = GetComponent<BoxCollider2D>();

        originalPosition = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isDropping) return;

        // The offset is a sine of game time scaled per axis; with sineStrength (0.01, 0) only x
        // moves, by at most 0.01 units.
        transform.position = new Vector3(
            originalPosition.x + ((isReverseX)? -1f: 1f) * Mathf.Sin(Time.time * speed) * sineStrength.x,
            originalPosition.y + ((isReverseY)? -1f: 1f) * Mathf.Sin(Time.time * speed) * sineStrength.y,
            transform.position.z);
    }

	private void OnTriggerEnter2D(Collider2D col) {
		ReturnSet r = Common.CheckCollider(col, ColliderType.Enemy, ColliderType.Player);

		// isDropping blocks a second trigger from starting another countdown while shaking.
		if (r.result == false || isDropping) return;

        isDropping = true;

        StartCoroutine(goingToDrop());
    }

    private IEnumerator goingToDrop() {
        yield return new WaitForSeconds(waitDrop);

        rb2d.isKinematic = false;

        bc2d.enabled = false;

        // Clearing the flag stops Update from writing the position, so the now non-kinematic body
        // can fall.
        isDropping = false;
    }
}
