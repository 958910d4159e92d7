using UnityEngine;

/// <summary>
/// Plays sound effects from Resources on the one audioManager, made on first use.
/// </summary>
public class audioManager : MonoBehaviour
{
    static audioManager instance;
    AudioSource source;

    public static audioManager GetInstance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject("audioManager");
            instance = go.AddComponent<audioManager>();
            instance.source = go.AddComponent<AudioSource>();
        }
        return instance;
    }

    public void PlaySoundEffect(string path)
    {
        source.PlayOneShot(Resources.Load<AudioClip>(path));
    }
}
