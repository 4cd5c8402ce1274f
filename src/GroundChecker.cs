/*
 * Reports through IsGrounded whether its trigger touches a character box, a box or ground, judged
 * by collider tag.
 */
using UnityEngine;
using UnityEngine.UI;

public class GroundChecker : MonoBehaviour
{
    private int objectCounter = 0;

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "CharacterBoxCollider" || col.tag == "Box" || col.tag == "Ground")
        {
            objectCounter = 1;
        }
    }

    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "CharacterBoxCollider" || col.tag == "Box" || col.tag == "Ground")
        {
            objectCounter = 1;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "CharacterBoxCollider" || col.tag == "Box" || col.tag == "Ground")
        {
            // The counter works as a flag, not a count. When one of two overlapping colliders
            // leaves, it drops to 0 until the next stay event sets it back to 1.
            objectCounter = 0;
        }
    }

    public bool IsGrounded()
    {
        return (objectCounter > 0);
    }
}
