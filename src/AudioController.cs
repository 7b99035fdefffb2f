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

    private static AudioController instance1;

    public static AudioController Instance
    {
        get { return instance1; }
    }

    void Awake()
    {
        if (instance1 == null)
            instance1 = this;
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
