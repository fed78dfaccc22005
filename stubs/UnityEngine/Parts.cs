// A plain stand-in for the Unity engine's parts that the game calls: there is no renderer, no
// sound device and no art, so what would be drawn or heard is printed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class BoxCollider : Component
    {
        public Vector3 center;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound " + clip.name);
        }
    }

    public class Animator : Component
    {
        /// <summary>
        /// Plays the trigger's clip at once, whose animation event is a message of the same name.
        /// </summary>
        public void SetTrigger(string name)
        {
            Console.WriteLine("animation " + name);
            gameObject.SendMessage(name);
        }

        public void Play(string stateName)
        {
            Console.WriteLine("animation " + stateName);
        }
    }

    public static class Resources
    {
        /// <summary>
        /// The art is missing: a blank placeholder named after the path.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            return new T { name = path };
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("open " + url);
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }
}
