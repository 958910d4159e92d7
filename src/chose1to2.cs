using UnityEngine;

/// <summary>
/// Each time it is enabled, shows exactly one randomly picked child of seleRoot and hides the rest.
/// </summary>
public class chose1to2 : baseGuizi {

    public Transform[] seleRoot;

    void OnEnable()
    {
        base.OnEnable();
        for (int i = 0; i < seleRoot.Length; i++)
        {
            seleRoot[i].gameObject.SetActive(false);
        }
        // Unity's int Random.Range leaves out the max, so index is always valid; an empty
        // array makes the index fail.
        int index = Random.Range(0, seleRoot.Length);
        seleRoot[index].gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
