/*
 * Matches taps on buttons named 0 to 9 with the comma-separated steps in Answerstr, and bounces
 * each tapped button up and back down. check advances index on a correct step and calls onOpen, if
 * GetCanOp returns true, on the last one. Anything else sends Click1 to init, which restarts at
 * step 0. isOver makes every tap after opening return at once, bounce included.
 */
using UnityEngine;
using DG.Tweening;

public class click_by_one_by_move : baseGuizi {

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
        // base.OnEnable is not called here. The method only restarts the sequence while the puzzle
        // is still unsolved.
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
        // The bounce runs on every tap, digit or not. Local Y goes to 98 over 0.2 seconds; when
        // that tween is killed, which happens on finishing by default, a second tween brings it to
        // -21 over 0.2 seconds.
        go.transform.DOLocalMoveY(98, 0.2f).OnKill(() =>
        {
            go.transform.DOLocalMoveY(-21, 0.2f);
        });
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (go.name == "1")
        {
            if (check(go.name))
            {
                return;
            }
            init();
        }
        else if (go.name == "2")
        {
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

    bool check(string numb)
    {
        if (int.Parse(steps[index]) == int.Parse(numb))
        {
            if (index == steps.Length - 1)
            {
                print(11);
                if (GetCanOp())
                {
                    onOpen();
                    isOver = true;
                }
                // Returning false after the last step makes Click1 reset index too, so after a
                // refused GetCanOp the player starts over.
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
