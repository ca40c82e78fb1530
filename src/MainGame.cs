/*
 * Holds scene references for others and sets its creator's enabelCreatorMonstor flag off while
 * paused, on otherwise.
 */
using UnityEngine;

public class MainGame : MonoBehaviour
{
    public MonsterCreator creator;
    public Transform road;
    public Transform borderTarget;
    public Transform goldCollect;

    public void MonsterState(bool isPause)
    {
        creator.enabelCreatorMonstor = !isPause;
    }
}
