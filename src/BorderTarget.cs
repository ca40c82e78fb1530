/*
 * Watches one piece's TargetPos. On every frame its x is at or left of the main game's border
 * target, it asks its BGDoMove, set by ResetBGBorderInfo, to rotate its layer.
 */
using UnityEngine;

public class BorderTarget : MonoBehaviour
{
    [HideInInspector]
    public BGDoMove bgRoot;

    public BgLayerType borderType;
    public Transform borderTarget;
    // Use this for initialization
    void Start()
    {
        borderTarget = MonoSingleton<GameManager>.Instance().controller.GetMainGame().borderTarget;
    }
    // Update is called once per frame
    void Update()
    {
        var pos = transform.position;
        if (pos.x <= borderTarget.position.x)
        {
            bgRoot.ChangeValue(borderType);
        }
    }
}
