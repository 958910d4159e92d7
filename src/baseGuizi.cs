using UnityEngine;
using DG.Tweening;

/// <summary>
/// Base of the puzzles: the panel scales in when enabled and closes once, when the puzzle opens.
/// </summary>
public class baseGuizi : MonoBehaviour
{
    bool isOpen;

    protected void OnEnable()
    {
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, GameManager.sceneAnimTime).SetEase(Ease.OutBack);
    }

    public bool GetCanOp()
    {
        return !isOpen;
    }

    public void onOpen()
    {
        if (isOpen)
        {
            return;
        }
        isOpen = true;
        gameSceneManager.instance.lastPanel(true, true);
    }
}
