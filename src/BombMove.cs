/*
 * A Bullet that runs the inherited DoTrigger on every 2D trigger entry.
 */
using UnityEngine;

public class BombMove : Bullet
{
    private void OnTriggerEnter2D(Collider2D coll)
    {
        DoTrigger(coll);
    }
}
