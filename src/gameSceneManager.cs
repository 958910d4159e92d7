using UnityEngine;
using DG.Tweening;

/// <summary>
/// The scene's panels are its children; the last active one is on top.
/// </summary>
public class gameSceneManager : MonoBehaviour
{
    public static gameSceneManager instance;

    public GameObject selectOBJ;

    void Awake()
    {
        instance = this;
    }

    public GameObject GetSelectOBJ()
    {
        return selectOBJ;
    }

    /// <summary>
    /// Closes the top panel: at once, or after it scales to zero, when it also gets its scale back.
    /// </summary>
    public void lastPanel(bool isAnim, bool isSound)
    {
        Transform panel = null;
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.activeSelf)
            {
                panel = transform.GetChild(i);
            }
        }
        if (isSound)
        {
            audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        }
        if (isAnim)
        {
            panel.DOScale(Vector3.zero, GameManager.sceneAnimTime).SetEase(Ease.InBack).OnComplete(() =>
            {
                panel.gameObject.SetActive(false);
                panel.localScale = Vector3.one;
            });
        }
        else
        {
            panel.gameObject.SetActive(false);
        }
    }
}
