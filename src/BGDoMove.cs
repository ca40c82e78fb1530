/*
 * Scrolls four parallax layers and the road along x every frame while the game is on. Each layer
 * moves at its own component of bgMoveSpeed, scaled by deltaTime and the game speed coefficient.
 * Each layer list holds background pieces in order, and each piece has a TargetPos child whose
 * BorderTarget calls ChangeValue once it passes the border. ChangeValue queues that layer once.
 * The next Update moves the layer's first piece to the TargetPos of its last piece and rotates it
 * to the end, so the pieces leapfrog without end.
 */
using System.Collections.Generic;
using UnityEngine;

public class BGDoMove : MonoBehaviour
{
    [HeaderAttribute("天空")]
    public List<Transform> sky;
    [HeaderAttribute("远景")]
    public List<Transform> far;
    [HeaderAttribute("中景")]
    public List<Transform> middle;
    [HeaderAttribute("近景")]
    public List<Transform> near;

    [HeaderAttribute("天空、远景、中景、近景 移动速度")]
    public Vector4 bgMoveSpeed;

    /// <summary>
    /// Works as a set of the layers already queued since the last rotation; only keys matter.
    /// Repeated reports from one layer are ignored until Update clears it.
    /// </summary>
    Dictionary<BgLayerType, int> changeValue = new Dictionary<BgLayerType, int>();
    [HideInInspector]
    public Dictionary<string, Transform> bgBorderList;                              // 背景边界集合
    /// <summary>
    /// Each entry is the same list object as sky, far, middle or near, so rotating an entry
    /// reorders that field itself.
    /// </summary>
    private List<List<Transform>> needChangeTypeList;
    public bool isAwardLevel = false;

    [HideInInspector]
    public GameManager manager;
    [HideInInspector]
    public Transform roadTransform;

    // Use this for initialization
    void Start()
    {
        bgBorderList = new Dictionary<string, Transform>();
        needChangeTypeList = new List<List<Transform>>();
        manager = MonoSingleton<GameManager>.Instance();
        ResetBGBorderInfo(sky, BgLayerType.Sky);
        ResetBGBorderInfo(far, BgLayerType.Far);
        ResetBGBorderInfo(middle, BgLayerType.Middle);
        ResetBGBorderInfo(near, BgLayerType.Near);
        roadTransform = manager.controller.GetMainGame().road;
    }

    public void ResetBackgroundInfo(bool isAward)
    {
    }

    public void ResetBGBorderInfo(List<Transform> info, BgLayerType bgType)
    {
        // Keys are piece names, so every piece needs a unique name across all four layers, because
        // Dictionary.Add throws on a duplicate. This must run after Start creates bgBorderList.
        for (var i = 0; i < info.Count; i++)
        {
            Transform border = info[i].Find("TargetPos");
            BorderTarget target = border.GetComponent<BorderTarget>();
            target.bgRoot = this;
            bgBorderList.Add(info[i].name, border);
        }
    }

    public void DoBgMove(List<Transform> info, float speed)
    {
        for (int i = 0, count = info.Count; i < count; i++)
        {
            Transform target = info[i];
            Vector3 pos = target.position;
            pos.x += speed;
            target.position = pos;
        }
    }

    void Update()
    {
        if (manager.IsGameOn)
        {
            float speed = Time.deltaTime * MonoSingleton<GameManager>.Instance().GetSpeedCoeficent;
            DoBgMove(sky, bgMoveSpeed.x * speed);
            DoBgMove(far, bgMoveSpeed.y * speed);
            DoBgMove(middle, bgMoveSpeed.z * speed);
            DoBgMove(near, bgMoveSpeed.w * speed);

            Vector3 roadPos = roadTransform.position;
            // The road moves at the near layer's speed, so it stays level with the foreground.
            roadPos.x += bgMoveSpeed.w * speed;
            roadTransform.position = roadPos;

            // 判断背景移动
            int needChangeTypeListCount = needChangeTypeList.Count;
            if (needChangeTypeListCount > 0)
            {
                for (int i = needChangeTypeListCount - 1; i >= 0; i--)
                {
                    // The queued list must not be empty. With pieces A, B, C, piece A is placed at
                    // C's TargetPos and the list becomes B, C, A.
                    int itemCount = needChangeTypeList[i].Count - 1;
                    Transform first = needChangeTypeList[i][0];
                    Transform end = needChangeTypeList[i][itemCount];

                    // 把第一个放到最后一个的位置
                    first.transform.position = bgBorderList[end.name].position;
                    needChangeTypeList[i].RemoveAt(0);
                    needChangeTypeList[i].Add(first);

                    needChangeTypeList.RemoveAt(i);
                }
                // Clearing changeValue lets a layer be queued again once its new first piece
                // reaches the border.
                changeValue.Clear();
                needChangeTypeList.Clear();
            }
        }
    }

    public void ChangeValue(BgLayerType layerType)
    {
        if (changeValue.ContainsKey(layerType))
        {
            return;
        }
        changeValue.Add(layerType, 0);
        switch (layerType)
        {
            case BgLayerType.Far:
                needChangeTypeList.Add(far);
                break;
            case BgLayerType.Middle:
                needChangeTypeList.Add(middle);
                break;
            case BgLayerType.Near:
                needChangeTypeList.Add(near);
                break;
            case BgLayerType.Sky:
                needChangeTypeList.Add(sky);
                break;
            // An unknown layer type is still recorded in changeValue but queues nothing.
            default:
                break;
        }
    }
}
