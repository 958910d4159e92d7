/*
 * Runs a 4-by-4 swap puzzle. Start shuffles the values in numb and shows each one on the button
 * named after its 1-based slot. Click holds one pick in seleOBJ, marked by an outline under
 * seleRoot. A second, different pick swaps the two values, redraws both buttons and calls check.
 * check lays numb out row by row and calls onOpen, if GetCanOp returns true, once every row and
 * every column sums to ansNumb.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;

public class changePosOP_shudu : baseGuizi
{
    /// <summary>
    /// Puzzle values, indexed by button name minus one. There can be at most 16 entries, because
    /// check fills a 4-by-4 grid from this list.
    /// </summary>
    public List<int> numb = new List<int>();
    ArrayList numbAns = new ArrayList();
    Transform click_btn;
    Transform SeleTransform;
    Transform btnRoot;
    bool isOver;

    public GameObject seleOBJ;

    public int ansNumb;

    private Transform btn1;
    private Transform btn2;
    private Transform btn3;
    private Transform btn4;
    private Transform btn5;
    private Transform btn6;
    private Transform btn7;
    private Transform btn8;
    private Transform btn9;
    private Transform btn10;
    private Transform btn11;
    private Transform btn12;
    private Transform btn13;
    private Transform btn14;
    private Transform btn15;
    private Transform btn16;

    /// <summary>
    /// Shuffles in place and returns the same list; each slot swaps with a random index in [0,
    /// Count-1], the upper bound of Next being exclusive.
    /// </summary>
    private List<int> ListRandom(List<int> myList)
    {
        System.Random r = new System.Random();
        for (int i = 0; i < myList.Count; i++)
        {
            int num = r.Next(0, myList.Count);
            if (num != i)
            {
                int temp = myList[i];
                myList[i] = myList[num];
                myList[num] = temp;
            }
        }

        return myList;
    }

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < numb.Count; i++)
        {
            numbAns.Add(numb[i]);
        }
        numb = ListRandom(numb);
        btnRoot = transform.Find("btn");
        SeleTransform = transform.Find("seleRoot");

        // Button children are looked up by the names 1 to 16, and those names double as 1-based
        // indexes into numb.
        btn1 = btnRoot.Find("1");
        btn2 = btnRoot.Find("2");
        btn3 = btnRoot.Find("3");
        btn4 = btnRoot.Find("4");
        btn5 = btnRoot.Find("5");
        btn6 = btnRoot.Find("6");
        btn7 = btnRoot.Find("7");
        btn8 = btnRoot.Find("8");
        btn9 = btnRoot.Find("9");
        btn10 = btnRoot.Find("10");
        btn11 = btnRoot.Find("11");
        btn12 = btnRoot.Find("12");
        btn13 = btnRoot.Find("13");
        btn14 = btnRoot.Find("14");
        btn15 = btnRoot.Find("15");
        btn16 = btnRoot.Find("16");
        if (btn1)
        {
            NewEventInterface.AddOnEvent(btn1, Click);
        }
        if (btn2)
        {
            NewEventInterface.AddOnEvent(btn2, Click);
        }
        if (btn3)
        {
            NewEventInterface.AddOnEvent(btn3, Click);
        }
        if (btn4)
        {
            NewEventInterface.AddOnEvent(btn4, Click);
        }
        if (btn5)
        {
            NewEventInterface.AddOnEvent(btn5, Click);
        }
        if (btn6)
        {
            NewEventInterface.AddOnEvent(btn6, Click);
        }
        if (btn7)
        {
            NewEventInterface.AddOnEvent(btn7, Click);
        }
        if (btn8)
        {
            NewEventInterface.AddOnEvent(btn8, Click);
        }
        if (btn9)
        {
            NewEventInterface.AddOnEvent(btn9, Click);
        }
        if (btn10)
        {
            NewEventInterface.AddOnEvent(btn10, Click);
        }
        if (btn11)
        {
            NewEventInterface.AddOnEvent(btn11, Click);
        }
        if (btn12)
        {
            NewEventInterface.AddOnEvent(btn12, Click);
        }
        if (btn13)
        {
            NewEventInterface.AddOnEvent(btn13, Click);
        }
        if (btn14)
        {
            NewEventInterface.AddOnEvent(btn14, Click);
        }
        if (btn15)
        {
            NewEventInterface.AddOnEvent(btn15, Click);
        }
        if (btn16)
        {
            NewEventInterface.AddOnEvent(btn16, Click);
        }
        // Children are reached by position but drawn by their own name. So btn needs at least
        // numb.Count children, each named so that it maps to a valid slot.
        for (int i = 0; i < numb.Count; i++)
        {
            initBtnNumb(btnRoot.GetChild(i).gameObject);
        }
    }

    void OpenBox()
    {
        transform.parent.parent.SendMessage("open");
    }

    public void Click(Transform tr)
    {
        GameObject go = tr.gameObject;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // There are three cases. Tapping the selected button clears the selection, tapping with
        // nothing selected starts one, and any other tap swaps the two values.
        if (seleOBJ == go)
        {
            seleOBJ = null;
            hideOutLine(go);
        }
        else if (seleOBJ == null)
        {
            seleOBJ = go;
            showOutLine(go);
        }
        else
        {
            // Both reads happen before either write, so neither value is lost. For example, slot 3
            // holding 7 and slot 5 holding 2 end up holding 2 and 7.
            int seleValue = GetNumb(int.Parse(seleOBJ.name));
            int goValue = GetNumb(int.Parse(go.name));
            SetNumb(seleOBJ, goValue);
            SetNumb(go, seleValue);
            // Redrawing also hides every outline through init, which removes the selection
            // highlight before seleOBJ is cleared.
            initBtnNumb(go);
            initBtnNumb(seleOBJ);
            seleOBJ = null;
            check();
        }
    }

    void SetNumb(GameObject go, int nmb)
    {
        numb[int.Parse(go.name) - 1] = nmb;
    }

    int GetNumb(int n)
    {
        return numb[n - 1];
    }

    void check()
    {
        // Cells that are not reached stay 0, so with fewer than 16 values the sums include zeros.
        // With more than 16 values, row reaches 4 and the array index throws.
        int row = 0;
        int[,] numbArray = new int[4, 4];
        for (int i = 0; i < numb.Count; i++)
        {
            // Works only because i rises by one at a time; row moves on each time i reaches a
            // multiple of 4.
            if (i >= (row + 1) * 4)
            {
                row++;
            }
            print(row + "-" + i);
            numbArray[row, i % 4] = numb[i];
        }
        // n indexes both a row and a column, so each pass tests row n and column n; diagonals are
        // not checked. With ansNumb 34, rows 16,3,2,13 / 5,10,11,8 / 9,6,7,12 / 4,15,14,1 pass
        // every test.
        for (int n = 0; n < numbArray.GetLength(0); n++)
        {
            int rowSum = 0;
            int columnSum = 0;
            for (int m = 0; m < numbArray.GetLength(1); m++)
            {
                rowSum += numbArray[n, m];
                columnSum += numbArray[m, n];
            }
            if (rowSum != ansNumb || columnSum != ansNumb)
            {
                return;
            }
        }
        if (GetCanOp())
        {
            onOpen();
        }
    }

    void hideOutLine(GameObject go)
    {
        SeleTransform.Find(go.name).gameObject.SetActive(false);
    }

    void showOutLine(GameObject go)
    {
        SeleTransform.Find(go.name).gameObject.SetActive(true);
    }

    void initBtnNumb(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        init(go);
        // Shows the child named after the slot's value; for example, button 3 with numb[2] equal
        // to 7 shows child 7. A value with no such child makes Find return null, and the call
        // throws.
        go.transform.Find(numb[int.Parse(go.name) - 1].ToString()).gameObject.SetActive(true);
    }

    void init(GameObject go)
    {
        // Hides every value child of this button and every outline under seleRoot, so a single
        // redraw clears all selection highlights, not just this button's.
        for (int i = 0; i < go.transform.childCount; i++)
        {
            go.transform.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < SeleTransform.childCount; i++)
        {
            SeleTransform.GetChild(i).gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
