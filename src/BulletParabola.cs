using UnityEngine;

/// <summary>
/// A bullet thrown along force that falls under gravity.
/// </summary>
public class BulletParabola : Bullet
{
    public Vector2 force;
    private const float Gravity = 9.8f;

    public void Init()
    {
        speed = force;
    }

    protected override void Move()
    {
        speed.y -= Gravity * Time.deltaTime;
        base.Move();
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        DoTrigger(coll);
    }
}
