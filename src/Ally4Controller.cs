/*
 * Gives an ally a one-time explosion. A tap starts a delayed coroutine that plays a sound, spawns
 * the explosion effect, hides the sprite and schedules the ally's destruction. It then asks the
 * left and right ExplosionCheck triggers to push whichever character each is tracking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Ally4Controller : CommonAllyController
{
   	public GameObject explosion;
    public AudioClip audioExplosion;
    public GameObject explosionCheckLeft;
    public GameObject explosionCheckRight;

    public float explosionForce = 800f;
    public float waitToExplosion = 1f;
    private bool isExploding;

   	public override void AnimAction()
   	{
   		// Taps while the explosion is pending are ignored, so only one explosion runs.
   		if (isExploding)
   			return;
   		isExploding = true;
   		base.AnimAction();
   		StartCoroutine(goingExplosion());
   	}

   	IEnumerator goingExplosion()
   	{
   		yield return new WaitForSeconds(waitToExplosion);
        SoundManager.Instance.PlaySingle(audioExplosion);
        Instantiate(explosion, transform.position, Quaternion.identity);
        
        // Alpha 0 makes the sprite invisible for the second before Destroy removes the object.
        spriteRdr.material.color = new Color(1f, 1f, 1f, 0f);
		Destroy(gameObject, 1f);

        // Each check pushes at most one character, the one its trigger last recorded. isExploding
        // is never cleared, because the object is destroyed.
        explosionCheckLeft.GetComponent<ExplosionCheck>().Explosion(explosionForce);
        explosionCheckRight.GetComponent<ExplosionCheck>().Explosion(explosionForce);
   	}
}
