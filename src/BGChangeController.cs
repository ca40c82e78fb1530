/*
 * Plays a background-change animation. GameChangeStart shows the object, caches the monster
 * creator and the Animator's first speed, stops monster spawning and fires the Change trigger.
 * PauseBgChange freezes or restores that speed during playback, and GameChangeDone hides the
 * object and clears isPlaying.
 */
using UnityEngine;

public class BGChangeController : MonoBehaviour {

    public Animator _animator;

    public float speedAddNum;

    private MonsterCreator creator;

    private bool _isInit = false;

    public bool isFirst = false;

    [HideInInspector]
    public bool isPlaying = false;
    private float speedNum;

    void Start()
    {

    }

    public void IsInit()
    {
        // Runs once only. speedNum keeps the Animator speed from first use so that PauseBgChange
        // can restore it after setting it to zero.
        if (!_isInit)
        {
            creator = MonoSingleton<GameManager>.Instance().controller.GetMainGame().creator;
            speedNum = _animator.speed;
            _isInit = true;
        }
    }

    void AddGameSpeed()
    {
    }

    void SceneChange()
    {
        MonoSingleton<GameManager>.Instance().controller.BgChange();
    }

    void ResetGameSpeed()
    {
        // The normal game time scale comes back only when the runner is not invincible.
        if (!MonoSingleton<GameManager>.Instance().controller.runPlayer.isInvincible)
        {
            Time.timeScale = MonoSingleton<GameManager>.Instance().gameTimeScale;
        }
    }

    void GameChangeDone()
    {
        this.transform.gameObject.SetActive(false);
        isPlaying = false;
    }

    [ContextMenu("change play")]
    public void GameChangeStart()
    {
        this.transform.gameObject.SetActive(true);
        IsInit();
        isPlaying = true;
        creator.enabelCreatorMonstor = false;
        _animator.SetTrigger("Change");
    }

    public void PauseBgChange(bool isPause)
    {
        if (isPlaying)
        {
            _animator.speed = isPause ? 0f : speedNum;
        }
    }
}
