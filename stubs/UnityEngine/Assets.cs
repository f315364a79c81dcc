// Stand-in for Unity (UnityEngine): assets, sound and physics types, with only the members that the game's
// scripts, the example and the tests call. There is no sound device and no physics engine: the host reports
// the contacts.
namespace UnityEngine
{
    public class Material : Object
    {
        public Color color;
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Plays nothing here, unlike Unity, which plays the clip once.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        // The other object of the contact.
        public GameObject gameObject { get; }

        public Collision(GameObject other)
        {
            gameObject = other;
        }
    }
}
