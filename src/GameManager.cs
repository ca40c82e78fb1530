using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoSingleton<GameManager>
{
    /// <summary>
    /// The run's controller; it sets itself here when it wakes.
    /// </summary>
    public MainGameController controller;
    public float gameTimeScale = 1;
    public bool IsGameOn;
    /// <summary>
    /// The run's difficulty, from 1.
    /// </summary>
    public int gameHardDegree = 1;
    public Common.RoleType roleType;
    public LanguageID languageID = LanguageID.Chinese;

    private Dictionary<LanguageID, Dictionary<string, string>> _languages = new Dictionary<LanguageID, Dictionary<string, string>>();

    void Awake()
    {
        // The ads are set up when the game starts, so a video is requested before the first play.
        _ = AdsManager.instance;
    }

    /// <summary>
    /// The run's speed factor: 1 at difficulty 1, a tenth more for each step above it.
    /// </summary>
    public float GetSpeedCoeficent
    {
        get { return 1f + (gameHardDegree - 1) / 10f; }
    }

    public void SetImageSprite(Image image, string key, bool nativeSize = false)
    {
        image.sprite = ImageController.Instance.GetSpriteResource(languageID, key);
        if (nativeSize)
        {
            image.SetNativeSize();
        }
    }

    /// <summary>
    /// The text of the key in the current language, read from Language/&lt;LanguageID&gt;, a key=text line each.
    /// </summary>
    public string GetMutiLanguage(string key)
    {
        Dictionary<string, string> texts;
        if (!_languages.TryGetValue(languageID, out texts))
        {
            texts = new Dictionary<string, string>();
            TextAsset asset = Resources.Load<TextAsset>("Language/" + languageID);
            foreach (string line in asset.text.Split('\n'))
            {
                int split = line.IndexOf('=');
                if (split > 0)
                {
                    texts[line.Substring(0, split)] = line.Substring(split + 1).TrimEnd('\r');
                }
            }
            _languages[languageID] = texts;
        }
        return texts[key];
    }

    public void SceneChange(Common.SceneType sceneType)
    {
        SceneManager.LoadScene(sceneType.ToString());
    }

    public float GetRandomNum(float min, float max)
    {
        return Random.Range(min, max);
    }

    public GameObject ProduceEntity(Common.EntityType entityType)
    {
        return Instantiate(Resources.Load<GameObject>("Prefabs/Entity/" + entityType));
    }
}
