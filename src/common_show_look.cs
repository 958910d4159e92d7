/*
 * Shows a zoomed picture of the selected LookItem. show loads its sprite into the image child, and
 * OnEnable scales the image up and then reveals the return button. Click on that button shrinks
 * the image and calls lastPanel.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class common_show_look : MonoBehaviour {


    Transform btn_return;
    Transform image;
    bool isInit;
    // Use this for initialization
    void Start()
    {
        btn_return = transform.Find("return");
        btn_return.gameObject.SetActive(false);
        image = transform.Find("image");
        show();
        EventInterface.AddOnEvent(btn_return.gameObject, gameObject, "Click", "onClick");
    }

    void OnEnable()
    {
        if (!isInit)
        {
            transform.GetComponent<Image>().DOFade(0.7f, 0);
            // The first time, OnEnable runs before Start, so the children may not have been looked
            // up yet.
            if (image == null)
            {
                image = transform.Find("image");
                btn_return = transform.Find("return");
            }
            image.localScale = Vector3.zero;
        }
        // The return button appears only after the grow tween is killed, which keeps it hidden
        // while the image scales up.
        image.DOScale(Vector3.one, GameManager.sceneAnimTime).SetEase(Ease.OutBack).OnKill(() => {
            btn_return.gameObject.SetActive(true);
        });
    }

    public void show()
    {
        GameObject go = gameSceneManager.instance.GetSelectOBJ();
        if (go != null && go.name.Contains("LookItem"))
        {
            // Sprites are loaded from Resources; for example, level 3 and object LookItem2 load
            // item3/LookItem2. A missing sprite leaves the current image in place.
            string path = "item" + GameManager.cur_level + "/";
            Sprite sprite = Resources.Load<Sprite>(path + go.name);
            if (sprite == null)
            {
                print("没有找到资源" + go.name);
                return;
            }
            image = transform.Find("image");
            image.GetComponent<Image>().sprite = sprite;
            image.GetComponent<Image>().SetNativeSize();
        }
    }

    public void Click(GameObject go)
    {
        if (go.transform == btn_return)
        {
            btn_return.gameObject.SetActive(false);
            audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
            image.DOScale(Vector3.zero, 0.2f).SetEase(Ease.InBack).OnKill(over);
        }
    }

    private void over()
    {
        gameSceneManager.instance.lastPanel(false, false);
    }
}
