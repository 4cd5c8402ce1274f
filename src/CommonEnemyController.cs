/*
 * Enemies add PushJump, a sideways-and-up force, (-80, 150) when isLeft with the defaults, plus a
 * hit sound.
 */
using UnityEngine;

public class CommonEnemyController : CommonCharacter
{
    public AudioClip audioEnemyHit;
    public float jumpForce = 150;
    public float pushForce = 80;

    public virtual void PushJump(bool isLeft)
    {
        rb2d.AddForce(new Vector2((isLeft ? -1 : 1) * pushForce, jumpForce));
        SoundManager.Instance.PlaySingle(audioEnemyHit);
    }
}
