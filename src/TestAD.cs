/*
 * Debug panel that reports on and plays rewarded ads from either Admob or Unity Ads and logs the
 * results. It also activates a set of hidden objects once the left and right buttons are pressed
 * in a fixed sequence.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TestAD : MonoBehaviour {

    public GameObject[] objects;
    public Button left ;
    public Button right ;
    public Text text;
    List<string> list = new List<string>();
    // Use this for initialization
    void Start () {
        left.onClick.AddListener(LeftBtn);
        right.onClick.AddListener(RithBtn);

	}
	
    static System.Action<AdsManager.PlayResult> gv;
    public void GoogleAD()
    {
        // The video is requested even when the label reports that no ads are available.
        text.text = Admob.IsAvailable() == false ? " no google ads" : "goole  ads ";
        Admob.PlayAwardVideo(result =>
        {
            Debug.Log("PlayGoogleADAds PlayResult  = " + result);
        });
    }
    static System.Action<AdsManager.PlayResult> gw;
    public void UnityAD()
    {
        text.text = AdsManager.instance.IsAvailableUnity() == false ? " no unity ads" : "unity  ads ";
        AdsManager.instance.PlayUnityAds(result =>
        {
            Debug.Log("PlayUnityAds PlayResult  = " + result);
        });
    }
    public void LeftBtn()
    {
        
        list.Add("L");
        string value = string.Empty;
        // The list is never cleared, so the sequence can only match on exactly the eleventh press
        // overall, and only a left press checks it.
        for (int i = 0; i < list.Count; i++)
        {
            value+= list[i];
        }
        if(value == "LLLRRRLLLRL")
        {
            for (int i = 0; i < objects.Length; i++)
            {
                objects[i].SetActive(true);
            }
        }

        Debug.Log(value);
    }
    public void RithBtn()
    {
        list.Add("R");
    }
}
