/*
 * Base for UI layers, built on Unity's lifecycle. Awake calls OnDataInitialize, which fetches the
 * GameManager. Start calls OnViewInit, which refreshes the view by default. Destroying the object
 * runs OnViewExit.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseLayer : MonoBehaviour, EventReceiver.IEventReceiver
{
    private bool _isDestory;
    protected GameManager manager;
    void Awake()
    {
        OnDataInitialize();
    }

    // Use this for initialization
    void Start()
    {
        OnViewInit();
    }
    public virtual void OnViewRefresh()
    { }
    public virtual void OnViewExit()
    {
        // The flag makes event cleanup run once, even when OnViewExit is called directly and again
        // from OnDestroy.
        if (!_isDestory)
        {
            _isDestory = true;
            EventDispatcher.CleanSelfEventHanler(this);
        }
    }

    void OnDestroy()
    {
        OnViewExit();
    }

    public virtual void OnDataInitialize()
    {
        manager = MonoSingleton<GameManager>.Instance();
    }

    public virtual void OnViewInit()
    {
        OnViewRefresh();
    }
}
