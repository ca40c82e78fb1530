/*
 * A road piece that, when its trigger meets the Border object named "Right", turns monster
 * creation back on and destroys its parent.
 */
using UnityEngine;

public class RoadChange : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.CompareTag(Common.Tags.Border)&&coll.gameObject.name.Equals("Right"))
        {
            MonoSingleton<GameManager>.Instance().controller.GetMainGame().creator.enabelCreatorMonstor = true;
            Destroy(transform.parent.gameObject);
        }

    }
}
