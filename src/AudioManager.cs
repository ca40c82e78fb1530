using UnityEngine;

/// <summary>
/// Plays the game's sound effects, each through Audio from its clip under Audios/.
/// </summary>
public class AudioManager : MonoSingleton<AudioManager>
{
    private AudioSource _effectSource;

    public void PlayShopDiamond() { PlaySE("shopDiamond"); }
    public void PlayShopCoin() { PlaySE("shopCoin"); }
    public void PlayClose() { PlaySE("close"); }
    public void OnButtonAudioPlay() { PlaySE("button"); }
    public void PlayCloseEndlessMode() { PlaySE("closeEndlessMode"); }
    public void PlayOpenEndlessMode() { PlaySE("openEndlessMode"); }
    public void PlayThreeLevelConfirm() { PlaySE("threeLevelConfirm"); }
    public void PlayThreeLevelBack() { PlaySE("threeLevelBack"); }
    public void PlayEatGold() { PlaySE("eatGold"); }

    /// <summary>
    /// Plays a given clip once.
    /// </summary>
    public void PlayEffect(AudioClip clip, float volume)
    {
        if (_effectSource == null)
        {
            _effectSource = gameObject.AddComponent<AudioSource>();
        }
        _effectSource.PlayOneShot(clip, volume);
    }

    private void PlaySE(string name)
    {
        Audio.Play("Audios/SE_" + name, 1, false);
    }
}
