/*
 * Pairs this gate with another gate in the scene. On entry it moves the player, or the parent of a
 * character's box collider, onto that other gate. Before the move it marks the destination gate as
 * waiting, so arriving there does not send the object straight back. That flag clears when
 * something leaves the destination's trigger.
 */
using UnityEngine;

public class TeleportGateController : MonoBehaviour
{
    public GameObject gateFrontCircle;

    private GameObject otherGate;

    private bool isWaitTeleport;

    private float rotateSpeed = -150f;

    // Use this for initialization
    void Start()
    {
        FindOtherGate();

    }
    
    // Update is called once per frame
    void Update()
    {
        gateFrontCircle.transform.Rotate(new Vector3(0, 0, rotateSpeed) * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (otherGate == null) {
            FindOtherGate();
        }

        if (otherGate == null || isWaitTeleport) {
            return;
        }

        if (col.tag != "Player" && col.tag != "CharacterBoxCollider") {
            return;
        }

        otherGate.GetComponent<TeleportGateController>().WaitTeleport();
        if (col.tag == "Player")
        {
            col.gameObject.transform.position = otherGate.transform.position;
        }
        else
        {
            col.gameObject.transform.parent.transform.position = otherGate.transform.position;
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (isWaitTeleport) isWaitTeleport = false;
    }

    public void WaitTeleport()
    {
        isWaitTeleport = true;
    }

    private void FindOtherGate()
    {
        // The first gate found that is not this one is taken; with more than two gates the choice
        // follows the search order.
        foreach (TeleportGateController e in FindObjectsOfType<TeleportGateController>())
        {
            if (e.gameObject.GetInstanceID() != gameObject.GetInstanceID())
            {
                otherGate = e.gameObject;
                break;
            }
        }
    }

}
