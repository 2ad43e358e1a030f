// Stand-in for the Unity engine's audio (UnityEngine): nothing sounds; the source says what it plays.

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
            Debug.Log("AudioSource plays " + clip.name);
        }

        public void Stop()
        {
            Debug.Log("AudioSource stops");
        }

        public void PlayOneShot(AudioClip _clip)
        {
            Debug.Log("AudioSource plays once " + _clip.name);
        }
    }
}
