using UnityEngine;

/// <summary>
/// A monster's bullet: after its delay it moves by speed each second.
/// </summary>
public class Bullet : MonoBehaviour
{
    public float bulletDelayTime;
    public Common.BulletType buttleType;
    public int damage;
    public Vector3 speed;

    void Update()
    {
        if (bulletDelayTime > 0f)
        {
            bulletDelayTime -= Time.deltaTime;
            return;
        }
        Move();
    }

    protected virtual void Move()
    {
        transform.position += speed * Time.deltaTime;
    }

    /// <summary>
    /// The role's body takes the damage unless it is invincible; the body and the left border
    /// both end the bullet.
    /// </summary>
    public void DoTrigger(Collider2D coll)
    {
        if (coll.CompareTag(Common.Tags.RoleBoddy))
        {
            RoleController role = coll.GetComponent<RoleController>();
            if (!role.isInvincible)
            {
                role.curHp -= damage;
            }
            Destroy(gameObject);
        }
        else if (coll.CompareTag(Common.Tags.Border) && coll.name.Equals("Left"))
        {
            Destroy(gameObject);
        }
    }
}
