/*
 * Tracks a sequence of taps on two buttons, 1 and 2, against the comma-separated steps in
 * Answerstr, swinging the Tick transform toward the tapped side on each press. check advances
 * index on a match and calls onOpen, if GetCanOp returns true, on the last step. Any other result
 * sends Click1 to init, which restarts at step 0 and sets Tick's rotation back to identity.
 */
using UnityEngine;
using DG.Tweening;

public class click_by_one_by3 : baseGuizi {

    public string Answerstr;
    string nextNumb;
    int index;
    string[] steps;
    bool isOver;
    public Transform Tick;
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
        // This sets the world rotation at once, while a swing started by EffectRotate in the same
        // tap may still be running.
        Tick.rotation = Quaternion.identity;
    }

    void OnEnable()
    {
        base.OnEnable();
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
            EffectRotate(go);
            if (check(go.name))
            {
                return;
            }
            init();
        }
        else if (go.name == "2")
        {
            EffectRotate(go);
            if (check(go.name))
            {
                return;
            }
            init();
        }
    }

    void EffectRotate(GameObject go)
    {
        if (go.name == "1")
        {
            // Swings to -30 degrees on local z over 0.5 seconds. OnKill fires when that tween
            // ends, and the second tween returns Tick to zero over 0.2 seconds.
            Tick.DOLocalRotate(new Vector3(0, 0, -30), 0.5f).OnKill(() => {
                Tick.DOLocalRotate(Vector3.zero, 0.2f);
            });
        }
        else if(go.name == "2")
        {
            Tick.DOLocalRotate(new Vector3(0, 0, 30), 0.5f).OnKill(() =>
            {
                Tick.DOLocalRotate(Vector3.zero, 0.2f);
            });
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
