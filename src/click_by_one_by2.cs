/*
 * Compares taps on buttons named 0 to 9 with the comma-separated steps in Answerstr. check
 * advances index on each match and calls onOpen, if GetCanOp returns true, on the last one. Every
 * other outcome sends Click1 to init, which restarts at step 0. Only buttons 1 and 2 flash their
 * first child, through OpenEffect. isOver drops all taps after the puzzle opens.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class click_by_one_by2 : baseGuizi {

    public string Answerstr;
    string nextNumb;
    int index;
    string[] steps;
    bool isOver;
    // Use this for initialization
    void Start()
    {
        if (Answerstr != string.Empty)
        {
            steps = Answerstr.Split(',');
            index = 0;
        }
    }

    void init()
    {
        index = 0;
    }

    void OnEnable()
    {
        base.OnEnable();
        if (isOver)
        {
            return;
        }
        // Re-enabling the object before the puzzle opens restarts the sequence.
        init();
    }

    public void Click1(GameObject go)
    {
        if (isOver)
        {
            return;
        }
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (go.name == "1")
        {
            // The flash starts before check, so it shows whether or not the tap was right.
            OpenEffect(go.transform);
            if (check(go.name))
            {
                return;
            }
            init();
        }
        else if (go.name == "2")
        {
            OpenEffect(go.transform);
            if (check(go.name))
            {
                return;
            }
            init();
        }
        else
        if (go.name == "3")
        {
            if (check(go.name))
            {
                return;
            }
            init();
        }
        else
        if (go.name == "4")
        {
            if (check(go.name))
            {
                return;
            }
            init();
        }
        else
        if (go.name == "5")
        {
            if (check(go.name))
            {
                return;
            }
            init();
        }
        else
        if (go.name == "6")
        {
            if (check(go.name))
            {
                return;
            }
            init();
        }
        else
        if (go.name == "7")
        {
            if (check(go.name))
            {
                return;
            }
            init();
        }
        else
        if (go.name == "8")
        {
            if (check(go.name))
            {
                return;
            }
            init();
        }
        else
        if (go.name == "9")
        {
            if (check(go.name))
            {
                return;
            }
            init();
        }
        else
        if (go.name == "0")
        {
            if (check(go.name))
            {
                return;
            }
            init();
        }
    }
    void OpenEffect(Transform btn)
    {
        if (btn.GetChild(0) != null)
        {
            btn.GetChild(0).gameObject.SetActive(true);
            // The first child needs an Image component. DOFade tweens only its alpha, to 1 over
            // 0.8 seconds, and OnComplete then hides the child. An Image already at full alpha
            // simply shows for 0.8 seconds.
            btn.GetChild(0).GetComponent<Image>().DOFade(1, 0.8f).OnComplete(() => {
                btn.GetChild(0).gameObject.SetActive(false);
            });
        }
    }

    bool check(string numb)
    {
        if (int.Parse(steps[index]) == int.Parse(numb))
        {
            if (index == steps.Length - 1)
            {

                if (GetCanOp())
                {
                    onOpen();
                    // Logged only when onOpen has run, not when GetCanOp refuses.
                    print("success");
                    isOver = true;
                }
                // Returning false after success also sends Click1 to init, but isOver still blocks
                // later taps.
                return false;
            }
            else
            {
                index++;
                return true;
            }
        }
        else
        {
            return false;
        }
    }
}
