/*
 * Checks taps on buttons named 0 to 9 against the comma-separated steps in Answerstr, lighting
 * each tapped button's first child before check runs. Correct steps advance index. A wrong tap, or
 * a last step that GetCanOp refuses, sends Click1 to init, which restarts at step 0 and switches
 * every light off. A successful finish leaves the lights on and sets isOver, after which taps are
 * ignored.
 */
using UnityEngine;
using DG.Tweening;

public class click_by_one_by4 : baseGuizi {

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
        // Each child of btn needs a first child to act as its light. Turning them all off here is
        // what wipes the lit trail after a wrong tap.
        Transform btnRoot = transform.Find("btn");
        for (int i = 0; i < btnRoot.childCount; i++)
        {
            btnRoot.GetChild(i).GetChild(0).gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        base.OnEnable();
        // Skipping init once the puzzle has opened keeps the finished pattern lit across
        // re-enables.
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
        if (go.name == "1")
        {
            // The light goes on before check runs, so a wrong button's light is switched on and
            // then cleared by init within the same call.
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
            OpenEffect(go.transform);
            if (check(go.name))
            {
                return;
            }
            init();
        }
        else
        if (go.name == "4")
        {
            OpenEffect(go.transform);
            if (check(go.name))
            {
                return;
            }
            init();
        }
        else
        if (go.name == "5")
        {
            OpenEffect(go.transform);
            if (check(go.name))
            {
                return;
            }
            init();
        }
        else
        if (go.name == "6")
        {
            OpenEffect(go.transform);
            if (check(go.name))
            {
                return;
            }
            init();
        }
        else
        if (go.name == "7")
        {
            OpenEffect(go.transform);
            if (check(go.name))
            {
                return;
            }
            init();
        }
        else
        if (go.name == "8")
        {
            OpenEffect(go.transform);
            if (check(go.name))
            {
                return;
            }
            init();
        }
        else
        if (go.name == "9")
        {
            OpenEffect(go.transform);
            if (check(go.name))
            {
                return;
            }
            init();
        }
        else
        if (go.name == "0")
        {
            OpenEffect(go.transform);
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
        }
    }

    /// <summary>
    /// Unlike the other variants, the last correct step also returns true when it opens, so the
    /// caller does not reset and the lights stay on; when GetCanOp refuses, it restarts like them.
    /// </summary>
    bool check(string numb)
    {
        if (int.Parse(steps[index]) == int.Parse(numb))
        {
            if (index == steps.Length - 1)
            {
                if (GetCanOp())
                {
                    onOpen();
                    isOver = true;
                }
                else
                {
                    return false;
                }
            }
            // After a successful last step, index moves past the final step, and isOver makes
            // Click1 return before check can read it again. For example, with steps 2,7: tapping 2
            // gives index 1, and tapping 7 opens the puzzle and leaves index at 2.
            index++;
            return true;
        }
        else
        {
            // A mismatch returns false without touching index; Click1's call to init is what
            // resets it.
            return false;
        }
    }
}
