using UnityEngine;

public class BulletController : MonoBehaviour
{
    private bool isLeft;

    /// <summary>
    /// Flies left or right at speed; the prefab's DestroyByTime ends a bullet that hits nothing.
    /// </summary>
    public void StartBullet(float speed, bool isLeft)
    {
        this.isLeft = isLeft;
        GetComponent<Rigidbody2D>().velocity = new Vector2((isLeft ? -1 : 1) * speed, 0);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        ReturnSet r = Common.CheckCollider(col, ColliderType.Enemy);
        if (!r.result)
        {
            return;
        }
        ((GameObject)r.resultObject).GetComponent<CommonEnemyController>().PushJump(isLeft);
        Destroy(gameObject);
    }
}
