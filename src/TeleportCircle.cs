/*
 * Keeps a list of players and enemies inside the parent ally's trigger circle and marks the
 * nearest one with its teleport circle. Enter and exit events add or remove entries and refresh
 * the mark, and stay events refresh it as well. Teleport swaps the positions of the parent ally
 * and the nearest tracked character and reports whether a swap happened. Once the game is over,
 * the circle collider is disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TeleportCircle : MonoBehaviour
{
    public GameObject parentAlly;

    private GameObject teleportGameObject;
    private Vector3 teleportPosition;
    private Vector3 allyPosition;
	
    public float teleportSpeed = 2f;
    
    /// <summary>
    /// Holds each tracked GameObject once, because AddObject compares instance IDs to skip
    /// duplicates.
    /// </summary>
    private ArrayList objects = new ArrayList();
    
    void OnTriggerEnter2D(Collider2D col)
    {
    	if (col.gameObject.GetInstanceID() != parentAlly.GetInstanceID())
    	{
    		if (col.tag == "Player" || col.tag == "Enemy")
    		{
                AddObject(col.gameObject);
                UpdateTeleportCircle();
      			Debug.Log("Teleport Enter: " + col.tag);
      		}
      	}
    }

    void OnTriggerExit2D(Collider2D col)
    {
    	if (col.gameObject.GetInstanceID() != parentAlly.GetInstanceID())
    	{
    		if (col.tag == "Player" || col.tag == "Enemy")
    		{
                RemoveObject(col.gameObject);
                UpdateTeleportCircle(col.gameObject);
      			Debug.Log("Teleport Exit: " + col.tag);
      		}
      	}
    }

    /// <summary>
    /// Runs for every overlapping collider, not only tracked ones, so the nearest mark may be
    /// recomputed several times per step.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        UpdateTeleportCircle();
    }

    void UpdateTeleportCircle(GameObject removedGameObject = null)
    {
        // A character that leaves has its marker hidden; when it was the last tracked one the
        // nearest search is skipped.
        if (removedGameObject != null)
        {
            removedGameObject.GetComponent<CommonCharacter>().ShowTeleportCircle(false);
            if (objects.Count == 0)
                return;
        }
        GameObject nearestObject = FindNearestObject();
        if (nearestObject != null)
        {
            nearestObject.GetComponent<CommonCharacter>().ShowTeleportCircle(true);
        }
    }

    void AddObject(GameObject obj)
    {
        foreach (GameObject storedObject in objects)
        {
            if (storedObject.GetInstanceID() == obj.GetInstanceID())
                return;
        }
        objects.Add(obj);
    }

    void RemoveObject(GameObject obj)
    {
        foreach (GameObject storedObject in objects)
        {
            if (storedObject.GetInstanceID() == obj.GetInstanceID())
            {
                // Breaking right after Remove is needed, because continuing the foreach over the
                // changed ArrayList would throw.
                objects.Remove(storedObject);
                break;
            }
        }
    }

    GameObject FindNearestObject()
    {
        // The nearestGameObject null check lets the first valid object win regardless of the 0
        // start. Every candidate's marker is hidden along the way, and the caller then shows only
        // the winner's. Example: at distances 2 and 1.5, the second replaces the first.
        float nearestDistance = 0;
        GameObject nearestGameObject = null;
        foreach (GameObject obj in objects)
        {        	
        	// Destroyed objects still in the list compare equal to null under Unity's equality
        	// operator and are skipped.
        	if (obj == null)
        		continue;
            var currentDistance = Vector3.Distance(parentAlly.transform.position, obj.transform.position);
            obj.GetComponent<CommonCharacter>().ShowTeleportCircle(false);
            if (nearestGameObject == null || (currentDistance < nearestDistance))
            {
                nearestGameObject = obj;
                nearestDistance = currentDistance;
            }
        }
        return nearestGameObject;
    }

    public bool Teleport()
    {
		teleportGameObject = FindNearestObject();
        if (teleportGameObject == null)
            return false;

		// Both positions are read before either is written, so the ally and the character end up
		// exactly at each other's previous spots.
		teleportPosition = teleportGameObject.transform.position;
		
		allyPosition = parentAlly.transform.position;
        
		parentAlly.transform.position = teleportPosition;
        
		teleportGameObject.transform.position = allyPosition;

        return true;
    }

    void Update()
    {
        if (GameManager.Instance.isGameOver)
        {
            // Disabling the circle collider stops new trigger events, so no further characters are
            // added or marked.
            gameObject.GetComponent<CircleCollider2D>().enabled = false;
        }
    }
}
