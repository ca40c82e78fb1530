using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The running role: its status as its Animator plays it, hp, body size, gravity and magnet.
/// </summary>
public class RoleController : MonoBehaviour
{
    public Common.RoleStatus playerStatus;
    public Rigidbody2D rigid;
    public AnimatorStateInfo stateInfo;
    public Transform shadow;
    public int curHp;
    public Image magnetImage;
    public bool isInvincible;
    public MainGame mainGame;
    public BoxCollider2D body;
    public Vector2 runSize;
    public Vector2 jumpSize;
    private Animator _animator;
    private float _gravity;

    void Awake()
    {
        _animator = GetComponent<Animator>();
        _gravity = rigid.gravityScale;
        curHp = GameRule.GetMaxHP();
    }

    public void ChangeRoleStatus(Common.RoleStatus status, bool force)
    {
        playerStatus = status;
        _animator.SetInteger("AniState", (int)playerStatus);
    }

    public void SetBodySizeForJump(bool isJump)
    {
        body.size = isJump ? jumpSize : runSize;
    }

    /// <summary>
    /// A flying role hangs in the air; otherwise its own gravity pulls it.
    /// </summary>
    public void RefreshFlyStatus(bool isFly)
    {
        rigid.gravityScale = isFly ? 0f : _gravity;
    }

    public bool isInGround()
    {
        return transform.position.y <= mainGame.road.position.y;
    }

    public void DoArouseRole(bool fullHp)
    {
        if (fullHp)
        {
            curHp = GameRule.GetMaxHP();
        }
        ChangeRoleStatus(Common.RoleStatus.Run, false);
    }

    public void RoleConatrollContinue()
    {
        _animator.speed = 1;
    }
}
