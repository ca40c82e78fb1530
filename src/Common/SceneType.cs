/*
 * Scene kinds passed to SceneChange; None is the default value.
 */
namespace Common
{
    public enum SceneType
    {
        None,
        Level,
        HomeScene,
        GameScene,
        LoadScene
    }
}
