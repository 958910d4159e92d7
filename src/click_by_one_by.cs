/*
 * Checks taps on digit buttons against the comma-separated sequence in Answerstr. Click1 lights
 * the tapped button's first child and passes its name to check, which advances index on a correct
 * step and calls onOpen, if GetCanOp returns true, on the last one. Any other outcome sets index
 * back to 0, while lit buttons stay lit until OnEnable runs init again. isOver blocks further taps
 * once the puzzle has opened.
 */
using UnityEngine;
using DG.Tweening;

public class click_by_one_by : baseGuizi {

    public string Answerstr;
    string nextNumb;
    int index;
    string[] steps;
    bool isOver;
    // Use this for initialization
    void Start()
    {
        // steps stays null if Answerstr is empty, and check then fails on the first tap.
        if (Answerstr != string.Empty)
        {
            steps = Answerstr.Split(',');
            index = 0;
        }
    }

    void init()
    {
        // Each child of btn must have at least one child: the light that OpenEffect turns on. init
        // switches all of them off.
        Transform btnRoot = transform.Find("btn");
        for (int i = 0; i < btnRoot.childCount; i++)
        {
            btnRoot.GetChild(i).GetChild(0).gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        base.OnEnable();
        // After opening, re-enabling leaves the lit buttons as they are, and index is not reset
        // here.
        if (isOver)
        {
            return;
        }
        init();
    }

    public void Click1(GameObject go)
    {
        if (isOver)
        {
            return;
        }
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // Only the names 0 to 9 are handled; any other name still plays the sound but changes
        // nothing.
        if (go.name == "1")
        {
            OpenEffect(go.transform);
            if (check(go.name))
            {
                return;
            }
            // A wrong tap resets to the first step without counting itself as one. With Answerstr
            // 3,1,4, tapping 3 then 5 leaves index at 0, so 3 must be tapped again.
            index = 0;
        }
        else if (go.name == "2")
        {
            OpenEffect(go.transform);
            if (check(go.name))
            {
                return;
            }
            index = 0;
        }
        else
        if (go.name == "3")
        {
            OpenEffect(go.transform);
            if (check(go.name))
            {
                return;
            }
            index = 0;
        }
        else
        if (go.name == "4")
        {
            OpenEffect(go.transform);
            if (check(go.name))
            {
                return;
            }
            index = 0;
        }
        else
        if (go.name == "5")
        {
            OpenEffect(go.transform);
            if (check(go.name))
            {
                return;
            }
            index = 0;
        }
        else
        if (go.name == "6")
        {
            OpenEffect(go.transform);
            if (check(go.name))
            {
                return;
            }
            index = 0;
        }
        else
        if (go.name == "7")
        {
            OpenEffect(go.transform);
            if (check(go.name))
            {
                return;
            }
            index = 0;
        }
        else
        if (go.name == "8")
        {
            OpenEffect(go.transform);
            if (check(go.name))
            {
                return;
            }
            index = 0;
        }
        else
        if (go.name == "9")
        {
            OpenEffect(go.transform);
            if (check(go.name))
            {
                return;
            }
            index = 0;
        }
        else
        if (go.name == "0")
        {
            OpenEffect(go.transform);
            if (check(go.name))
            {
                return;
            }
            index = 0;
        }
    }

    void OpenEffect(Transform btn)
    {
        if (btn.GetChild(0) != null)
        {
            btn.GetChild(0).gameObject.SetActive(true);
        }
    }

    bool check(string numb)
    {
        if (int.Parse(steps[index]) == int.Parse(numb))
        {
            // This also returns false after the last step, so Click1 resets index. When GetCanOp
            // refuses, the whole sequence must be entered again.
            if (index == steps.Length - 1)
            {
                if (GetCanOp())
                {
                    onOpen();
                    isOver = true;
                }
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
