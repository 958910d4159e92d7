/*
 * Matches taps on buttons named 0 to 9 against the comma-separated steps in Answerstr, with no
 * visual feedback. check advances index on each correct step and calls onOpen, if GetCanOp returns
 * true, on the last one. A wrong tap, a finished sequence and re-enabling the object all set index
 * back to 0 through init. isOver makes Click1 ignore every tap after the puzzle opens.
 */
using UnityEngine;

public class click_by_one_by1 : baseGuizi {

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
        // Re-enabling the object in the middle of a sequence restarts it at step 0.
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
            if (check(go.name))
            {
                return;
            }
            // Reached on a wrong tap and after the last step. For example, with steps 2,2,9,
            // tapping 2 then 9 lands here with index at 1 and restarts at step 0.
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
                // Logs 11 to the console when the last step matches, before GetCanOp is asked.
                print(11);
                if (GetCanOp())
                {
                    onOpen();
                    isOver = true;
                }
                // Returning false here makes Click1 call init, so a refused open means the
                // sequence starts again.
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
