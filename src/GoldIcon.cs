/*
 * Controls a gold coin pickup worth 100, 10 or 1 by its GoldType. If isAutoMove is set before
 * Start, the coin pauses 0.3 seconds, flies on a quadratic Bézier curve to the main game's gold
 * collect point, and is destroyed on arrival. Otherwise a magnet detaches it and makes it chase
 * the magnet. The role's body fires a GoldChange event with its value, spawns a Gold entity on the
 * road, plays the eat sound and destroys it. The Left border destroys it with its children.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class GoldIcon : MonoBehaviour
{
    [HideInInspector]
    public static int goldRadio = 1;
    private float MoveTime = 0.2f; //移动到目标位置的时间
    public float money = 1f;
    private bool hasMoveTarget = false;
    private Transform targetTransform;
    public GoldType goldType;
    private Vector2 moveRandom = new Vector2(0f, 0.5f);

    private float goldMoveTime = 0.5f;
    /// <summary>
    /// 是否回收处理
    /// </summary>
    [HideInInspector]
    public bool isAutoMove = false;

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

    public SpriteRenderer _sprite;

    // Use this for initialization
    void Start()
    {
        // Any other type keeps the money value set in the inspector.
        switch (goldType)
        {
            case GoldType.BigGold:
                money = 100f;
                break;
            case GoldType.SmallGold:
                money = 10f;
                break;
            case GoldType.SliverGold:
                money = 1f;
                break;
        }

        // Falls back to this object's own SpriteRenderer when none is assigned, because the flight
        // setup changes that renderer's object.
        if(_sprite == null)
        {
            _sprite = transform.GetComponent<SpriteRenderer>();
        }
        if (isAutoMove)
        {
            finalPos = MonoSingleton<GameManager>.Instance().controller.GetMainGame().goldCollect.position;
            Vector3 pos = transform.position;
            var tempRandom = 1f - MonoSingleton<GameManager>.Instance().GetRandomNum(0f, 3f);
            var topRandom = 1f - MonoSingleton<GameManager>.Instance().GetRandomNum(0f, 3f);
            pos.x += tempRandom;
            pos.y += topRandom;

            middlePos = pos;
            // Flight time is 0.5 + 0.25 minus a random value in [0, 0.5], so 0.25 to 0.75 seconds.
            goldMoveTime = goldMoveTime + moveRandom.y / 2f - UnityEngine.Random.Range(moveRandom.x, moveRandom.y);
            _halfTime = goldMoveTime / 2f;
            _currentMoveTime = 0f;
            isAutoMove = true;

            // Layer 5 is Unity's built-in UI layer. It is set on the sprite's object, which may
            // not be this object.
            _sprite.gameObject.layer = 5;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // A flying coin ignores every trigger.
        if (isAutoMove)
        {
        }
        else if (other.CompareTag(Common.Tags.Magnet))
        {
            // Only the first magnet touched becomes the target.
            if (!hasMoveTarget)
            {
                Vector3 pos = transform.position;
                // SetParent with false keeps local values, so the world position is saved and
                // reapplied to keep the coin where it was when it leaves its parent.
                transform.SetParent(null, false);
                transform.position = pos;
                targetTransform = other.transform;
                hasMoveTarget = true;
            }
        }
        else if (other.CompareTag(Common.Tags.RoleBoddy))
        {
            EventDispatcher.FireEventHandler(EventMessageType.GoldChange, new FloatEventParameters(money));
            GameObject gold = MonoSingleton<GameManager>.Instance().ProduceEntity(Common.EntityType.Gold);
            // The Gold entity goes under the road, which BGDoMove scrolls, and is then placed at
            // the coin's world position.
            gold.transform.SetParent(MonoSingleton<GameManager>.Instance().controller.GetMainGame().road, false);
            gold.transform.position = this.transform.position;
            MonoSingleton<AudioManager>.Instance().PlayEatGold();
            Destroy(gameObject);
        }
        else if (other.gameObject.CompareTag(Common.Tags.Border)
                && other.gameObject.name.Equals("Left"))
        {
            foreach (Transform trans in this.transform.GetComponentsInChildren<Transform>())
            {
                GameObject.Destroy(trans.gameObject);
            }
            GameObject.Destroy(this.transform.gameObject);
        }
    }

	// Update is called once per frame
	void Update ()
    {
        if(isAutoMove)
        {
            if(firstStatusTime > 0f)
            {
                firstStatusTime -= UnityEngine.Time.deltaTime;
                if(firstStatusTime <= 0f)
                {
                    firstStatusTime = 0f;
                    startPos = transform.position;
                }
            } else
            {
                if (_currentMoveTime < goldMoveTime)
                {
                    float dt = Time.deltaTime;
                    _currentMoveTime += dt;
                    var t = Mathf.Clamp(_currentMoveTime / goldMoveTime, 0f, 1f);

                    var x = (1 - t) * (1 - t) * startPos.x + 2 * t * (1 - t) * middlePos.x + t * t * finalPos.x;
                    var y = (1 - t) * (1 - t) * startPos.y + 2 * t * (1 - t) * middlePos.y + t * t * finalPos.y;
                    Vector3 pos = transform.position;
                    pos.x = x; pos.y = y;
                    transform.position = pos;

                    if (_currentMoveTime >= goldMoveTime)
                    {
                        Destroy(gameObject);
                    }
                }
            }
        }
        else if (hasMoveTarget)
        {
            var pos = transform.position;
            // Each frame the coin closes a fixed fraction of the remaining distance: 0.2 while
            // right of the magnet, 0.8 once level with or past it. From 10 units away it moves 2
            // units on the first frame. The step is per frame, not per second.
            if(pos.x > targetTransform.position.x)
            {
                transform.position = Vector3.Lerp(transform.position, targetTransform.position, MoveTime);
            }
            else
            {
                transform.position = Vector3.Lerp(transform.position, targetTransform.position, MoveTime * 4);
            }
        }
    }
}
