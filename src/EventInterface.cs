using UnityEngine;
using UnityEngine.UI;

public class EventInterface
{
    /// <summary>
    /// On go's Button event named eventName, sends method to receiver with go as its argument;
    /// "onClick" is the only event.
    /// </summary>
    public static void AddOnEvent(GameObject go, GameObject receiver, string method, string eventName)
    {
        if (eventName == "onClick")
        {
            go.GetComponent<Button>().onClick.AddListener(() => receiver.SendMessage(method, go));
        }
    }
}
