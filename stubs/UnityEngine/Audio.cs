// Stands in for the Unity engine's AudioSource and AudioClip: only the members that the scripts and
// the start call. A played clip is written as a line to standard output, in place of the speaker.
namespace UnityEngine
{
    public class AudioClip
    {
        public string name;
    }

    public class AudioSource
    {
        public void PlayOneShot(AudioClip clip)
        {
            System.Console.WriteLine("(sound: " + clip.name + ")");
        }
    }
}
