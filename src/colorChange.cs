/*
 * On each enable, fades changeImage and/or spr from startValue to EndValue alpha over time
 * seconds, and calls onOpen when a fade's tween is killed.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class colorChange : baseGuizi
{
    public Image changeImage;
    public SpriteRenderer spr;
    public float time;
    public float startValue;
    public float EndValue;
    // Use this for initialization
    void OnEnable()
    {
        base.OnEnable();
        if (changeImage != null)
        {
            changeImage.transform.gameObject.SetActive(true);
            changeImage.DOFade(startValue, 0);
            // Each assigned target has its own callback, so when both are set onOpen runs twice.
            changeImage.DOFade(EndValue, time).OnKill(() =>
            {
                onOpen();
            });
        }
        if (spr != null)
        {
            spr.transform.gameObject.SetActive(true);
            spr.DOFade(startValue, 0);
            spr.DOFade(EndValue, time).OnKill(() =>
            {
                onOpen();
            });
        }

    }

    // Update is called once per frame
    void Update()
    {
    }
}
