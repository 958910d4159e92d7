using System;
using UnityEngine;
using UnityEngine.UI;

public class NewEventInterface
{
    /// <summary>
    /// A tap on tr's Button calls call(tr).
    /// </summary>
    public static void AddOnEvent(Transform tr, Action<Transform> call)
    {
        tr.GetComponent<Button>().onClick.AddListener(() => call(tr));
    }
}
