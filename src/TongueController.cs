/*
 * Shoots a tongue sideways from its owner, draws it as a red line from its launch point, and pulls
 * it back after a timeout or a hit. StartTongue records the launch point and fires in the owner's
 * facing direction at the owner's tongueSpeed. On the way out, hitting an enemy, player or box
 * other than the owner makes it return. A non-box target also plays a sound and gets AnimTongue.
 * On the way back, touching the owner calls EndTongue, which stops, hides and resets the tongue
 * and tells the owner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TongueController : MonoBehaviour {
    public GameObject parentAlly;

    public AudioClip audioConnected;

    public Rigidbody2D rb2d;

    private LineRenderer lr;

    private Vector3 startPosition;

    private bool isComeBack = false;

    // Use this for initialization
    void Start () {
        lr = gameObject.GetComponent<LineRenderer>();

        lr.sortingLayerName = "Front of Object";
        lr.material.color = Color.red;
        lr.SetWidth(.1f, .1f);

        startPosition = gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        lr.SetPosition(0, startPosition + new Vector3(0, 0, 5));
        lr.SetPosition(1, gameObject.transform.position + new Vector3(0, 0, 5));
    }

    public void StartTongue()
    {
        startPosition = gameObject.transform.position;

        isComeBack = false;

        Ally3Controller p = parentAlly.GetComponent<Ally3Controller>();

        int directionX = (p.isFacingLeft) ? -1 : 1;

        rb2d.velocity = new Vector2(directionX * p.tongueSpeed, 0);

        StartCoroutine(stopTongue());
    }

    IEnumerator stopTongue()
    {
        yield return new WaitForSeconds(parentAlly.GetComponent<Ally3Controller>().waitTongue);

        comeBack();
    }

	private void OnTriggerEnter2D(Collider2D col) {
        ReturnSet r = Common.CheckCollider(col, ColliderType.Enemy, ColliderType.Player, ColliderType.Box);

        if (!r.result) return;

		if (isComeBack) {
			if (((GameObject)r.resultObject).GetInstanceID() != parentAlly.GetInstanceID()) return;

			EndTongue();
		} else {
			if (((GameObject)r.resultObject).GetInstanceID() == parentAlly.GetInstanceID()) return;
            comeBack();

            // check box kill
            if ((int)r.extraObject == (int)ColliderType.Box) return;

			if (((GameObject)r.resultObject).GetInstanceID() == parentAlly.GetInstanceID()) return;
			SoundManager.Instance.PlaySingle(audioConnected);

			Ally3Controller p = parentAlly.GetComponent<Ally3Controller>();

            ((GameObject)r.resultObject).GetComponent<CommonCharacter>().AnimTongue(p.isFacingLeft, p.tongueSpeed);
		}
	}

	private void comeBack() {
		if (isComeBack) return;

		isComeBack = true;

		Ally3Controller p = parentAlly.GetComponent<Ally3Controller>();

		int directionX = (p.isFacingLeft) ? 1 : -1;

		rb2d.velocity = new Vector2(directionX * p.tongueSpeed, 0);
	}

	public void EndTongue() {
		rb2d.velocity = new Vector2(0, 0);
		gameObject.SetActive(false);

        parentAlly.GetComponent<Ally3Controller>().EndHook();

		// The position is reset after deactivation, so the next StartTongue launches from the same
		// start point.
		transform.position = startPosition;
	}
}
