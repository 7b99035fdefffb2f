using UnityEngine;

/// <summary>
/// Plays the sound of each result and of the computer's move; the first instance is served to other
/// scripts as AudioController.Instance.
/// </summary>
public class AudioController : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip winClip;
    public AudioClip failClip;
    public AudioClip clickClip;

    private static AudioController instance;

    public static AudioController Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    public void aWin()
    {
        audioSource.PlayOneShot(winClip);
    }

    public void aFail()
    {
        audioSource.PlayOneShot(failClip);
    }

    public void aClick()
    {
        audioSource.PlayOneShot(clickClip);
    }
}
