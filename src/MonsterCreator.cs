using UnityEngine;

/// <summary>
/// While it is enabled and the game is on, creates its monster at its own place under the road every
/// interval seconds; the newest is the controller's current monster.
/// </summary>
public class MonsterCreator : MonoBehaviour
{
    public bool enabelCreatorMonstor;
    public GameObject monster;
    public float interval = 5f;
    private float _time;

    void Update()
    {
        GameManager manager = MonoSingleton<GameManager>.Instance();
        if (!enabelCreatorMonstor || !manager.IsGameOn)
        {
            return;
        }
        _time += Time.deltaTime;
        if (_time >= interval)
        {
            _time = 0f;
            GameObject created = Instantiate(monster);
            created.transform.SetParent(manager.controller.GetMainGame().road, false);
            created.transform.position = transform.position;
            manager.controller.currentMonster = created.GetComponent<Monster>();
        }
    }
}
