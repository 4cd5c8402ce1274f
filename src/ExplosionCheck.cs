/*
 * Tracks one player or enemy inside a trigger on one side of an exploding ally, so that Explosion
 * can push it using this side's flag and the given force. The parent ally itself is ignored.
 */
using UnityEngine;

public class ExplosionCheck: MonoBehaviour 
{
	public GameObject parentAlly;
	public bool isLeft = false;

	private GameObject nearestGameObject;

	void OnTriggerEnter2D(Collider2D col)
    {
    	if (col.gameObject.GetInstanceID() != parentAlly.GetInstanceID())
    	{
    		if (col.tag == "Player" || col.tag == "Enemy")
    		{
    			nearestGameObject = col.gameObject;
    			Debug.Log("Explosion found game object: " + col.tag);
    		}
    	}
    }

	/// <summary>
	/// Stay keeps overwriting the tracked object, so with several characters inside, the last one
	/// reported wins.
	/// </summary>
	void OnTriggerStay2D(Collider2D col)
    {
    	if (col.gameObject.GetInstanceID() != parentAlly.GetInstanceID())
    	{
    		if (col.tag == "Player" || col.tag == "Enemy")
    		{
    			nearestGameObject = col.gameObject;
    			Debug.Log("Explosion found game object: " + col.tag);
    		}
    	}

    }


    void OnTriggerExit2D(Collider2D col)
    {
    	if (col.gameObject.GetInstanceID() != parentAlly.GetInstanceID())
		{
			if (col.tag == "Player" || col.tag == "Enemy")
			{
				// Any qualifying character leaving clears the field, even if it was not the one
				// tracked, until the next stay event sets it again.
				nearestGameObject = null;
				Debug.Log("Explosion not found game object: " + col.tag);
			}
		}
    }

    public void Explosion(float explosionForce)
    {
    	if (nearestGameObject == null)
    		return;
		nearestGameObject.GetComponent<CommonCharacter>().PushExplosion(isLeft, explosionForce);
    }
}
