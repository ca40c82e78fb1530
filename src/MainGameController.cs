using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The run's controller: its game, role and monster, the backgrounds it changes between, and the
/// main button. It hands the role to the scene's temp role when it wakes.
/// </summary>
public class MainGameController : MonoBehaviour
{
    public MainGame mainGame;
    public RoleController runPlayer;
    public Monster currentMonster;
    public List<GameObject> backgrounds;
    public Button mainBtn;
    public TempRole tempRole;
    private int _bgIndex;

    void Awake()
    {
        MonoSingleton<GameManager>.Instance().controller = this;
        tempRole.role = runPlayer;
    }

    public MainGame GetMainGame()
    {
        return mainGame;
    }

    /// <summary>
    /// Hides the current background and shows the next one, back to the first after the last.
    /// </summary>
    public void BgChange()
    {
        backgrounds[_bgIndex].SetActive(false);
        _bgIndex = (_bgIndex + 1) % backgrounds.Count;
        backgrounds[_bgIndex].SetActive(true);
    }

    public void SetMainBtnEnabe(bool enable)
    {
        mainBtn.interactable = enable;
    }

    public void GameStartOrContinue()
    {
        GameManager manager = MonoSingleton<GameManager>.Instance();
        manager.IsGameOn = true;
        Time.timeScale = manager.gameTimeScale;
    }

    public void SceneExit()
    {
        MonoSingleton<GameManager>.Instance().IsGameOn = false;
    }

    /// <summary>
    /// Revives the role and goes on at the given difficulty.
    /// </summary>
    public void DoResurgence(int hardDegree)
    {
        runPlayer.DoArouseRole(true);
        MonoSingleton<GameManager>.Instance().gameHardDegree = hardDegree;
        GameStartOrContinue();
    }
}
