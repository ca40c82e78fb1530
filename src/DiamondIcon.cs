/*
 * Controls a diamond pickup. If isAutoMove is set before Start, it leaves its own motion alone for
 * 0.3 seconds. It then flies along a quadratic Bézier curve to the DiamondCollect object, plays
 * its sound and destroys itself. Otherwise it stays until it touches the Left border, where it and
 * its children are destroyed.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class DiamondIcon : MonoBehaviour
{
    public float MoveTime = 0.4f; //移动到目标位置的时间
    public float money = 1f;
    private bool hasMoveTarget = false;
    private Transform targetTransform;
    public GoldType goldType;
    private float goldMoveTime = 0.5f;
    /// <summary>
    /// 是否回收处理
    /// </summary>
    [HideInInspector]
    public bool isAutoMove = false;
    private Vector2 moveRandom = new Vector2(0f, 0.5f);

    [HideInInspector]
    public Vector3 targetPos;
    private AudioManager _audioMananger;

    [HideInInspector]
    public float curMoveTime = 0f;

    [HideInInspector]
    public float moveToTargetPosTime;

    private Vector3 finalPos; //移动到目标位置
    private Vector3 startPos;

    private Vector3 middlePos;
    private float _currentMoveTime;
    private float _halfTime;
    private float firstStatusTime = 0.3f;

    public AudioClip musicEffect;

    private SpriteRenderer _sprite;

    // Use this for initialization
    void Start()
    {
        _audioMananger = MonoSingleton<AudioManager>.Instance();
        _sprite = transform.GetComponent<SpriteRenderer>();
        if (isAutoMove)
        {
            finalPos = GameObject.Find("DiamondCollect").transform.position;
            Vector3 pos = transform.position;
            // middlePos becomes the curve's control point, offset at random from the current
            // position, which bends the flight path.
            var tempRandom = 1f - MonoSingleton<GameManager>.Instance().GetRandomNum(0f, 3f);
            var topRandom = 1f - MonoSingleton<GameManager>.Instance().GetRandomNum(0f, 3f);
            pos.x += tempRandom;
            pos.y += topRandom;

            middlePos = pos;
            // Flight time is jittered around its base. With moveRandom (0, 0.5) it is 0.5 + 0.25 −
            // r for r in [0, 0.5], which gives 0.25 to 0.75 seconds.
            goldMoveTime = goldMoveTime + moveRandom.y / 2f - UnityEngine.Random.Range(moveRandom.x, moveRandom.y);
            _halfTime = goldMoveTime / 2f;
            _currentMoveTime = 0f;
            isAutoMove = true;
            // The flying diamond moves to the UiEffect sorting layer.
            _sprite.sortingLayerName = "UiEffect";
        }
    }

	//碰撞检测
    void OnTriggerEnter2D(Collider2D other)
	{
		if(isAutoMove)
		{
		}
		else if(other.gameObject.CompareTag(Common.Tags.Border)
		        && other.gameObject.name.Equals("Left"))
        {
			foreach(Transform trans  in this.transform.GetComponentsInChildren<Transform>())
			{
				GameObject.Destroy(trans.gameObject);
			}
			GameObject.Destroy(this.transform.gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isAutoMove)
        {
            // When the first 0.3 seconds end, the current position becomes the curve's start, and
            // DOTween tweens on the transform are paused so they don't fight the curve.
            if (firstStatusTime > 0f)
            {
                firstStatusTime -= UnityEngine.Time.deltaTime;
                if (firstStatusTime <= 0f)
                {
                    firstStatusTime = 0f;
                    startPos = transform.position;
                    transform.DOPause();
                }
            }
            else
            {
                if (_currentMoveTime < goldMoveTime)
                {
                    float dt = Time.deltaTime;
                    _currentMoveTime += dt;
                    // t runs from 0 to 1 and the point is (1−t)²·start + 2t(1−t)·middle +
                    // t²·final. At t = 0.5 that gives 0.25·start + 0.5·middle + 0.25·final.
                    var t = Mathf.Clamp(_currentMoveTime / goldMoveTime, 0f, 1f);

                    var x = (1 - t) * (1 - t) * startPos.x + 2 * t * (1 - t) * middlePos.x + t * t * finalPos.x;
                    var y = (1 - t) * (1 - t) * startPos.y + 2 * t * (1 - t) * middlePos.y + t * t * finalPos.y;
                    Vector3 pos = transform.position;
                    pos.x = x; pos.y = y;
                    transform.position = pos;

                    // On the frame t reaches 1, the diamond plays its pickup sound if one is
                    // assigned, then is destroyed.
                    if (_currentMoveTime >= goldMoveTime)
                    {
                        if (musicEffect != null)
                        {
                            _audioMananger.PlayEffect(musicEffect, 1f);
                        }
                        Destroy(gameObject);
                    }
                }
            }
        }
    }
}
