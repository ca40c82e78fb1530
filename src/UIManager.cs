/*
 * Opens UI prefabs by Resources path. Each instance goes under the scene object named Canvas and
 * tweens its scale to one over 0.3 s with DOTween, and the generic overload also returns a
 * component of type T.
 */
using UnityEngine;
using DG.Tweening;

public class UIManager : MonoSingleton<UIManager>
{
    //对UI管理
    //选择的角色信息界面的引用
    public MainUI m_mainui;

    public ChooseUi m_chooseRoseUI;

    public void LoadBuyColdShop()
    {
        CreateUI("Prefabs/UI/CoinShop");
    }
    /// <summary>
    /// 根据资源和类型创建UI并保存引用
    /// </summary>
    public T CreateUI<T>(string path)
    {
        var v= Instantiate(Resources.Load(path)) as GameObject;
        // Passing false keeps the prefab's local layout rather than its world position.
        v.transform.SetParent(GameObject.Find("Canvas").transform,false);
        v.GetComponent<RectTransform>().DOScale(Vector3.one, 0.3f);
        return v.GetComponent<T>();

    }

    public void CreateUI(string path)
    {
        var v = Instantiate(Resources.Load(path)) as GameObject;
        v.transform.SetParent(GameObject.Find("Canvas").transform, false);
        v.GetComponent<RectTransform>().DOScale(Vector3.one, 0.3f);
    }
}
