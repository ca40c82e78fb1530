/*
 * Flashes a UI Image after DoHarm is called. Alpha starts at zero, climbs each frame for about 0.3
 * seconds, then drops back to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class DoHurt : MonoBehaviour
{
    Image image;
    Color currentColor;
    float curTime = 1f;
    // Use this for initialization
    void Start()
    {
        image = GetComponent<Image>();
        currentColor = image.color;
        currentColor.a = 0f;
        image.color = currentColor;
    }

    // Update is called once per frame
    void Update()
    {
        if(curTime<0.6)
        {
            // Alpha adds the running curTime, so it accelerates. If curTime rises 0.1 a frame,
            // alpha is roughly 0.1, 0.3, 0.6, 1.0 and 1.5, then is reset to 0.
            curTime += Time.deltaTime*2;
            currentColor.a += curTime;
            if(curTime >=0.6)
            {
                currentColor.a = 0f;
            }
            image.color = currentColor;
        }
    }

    public void DoHarm ()
    {
        currentColor.a = 0f;
        curTime = 0f;
    }
}
