// Stand-in for the Unity engine's camera, animation, sound and sprites: nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main => Engine.Find<Camera>().FirstOrDefault(camera => camera.enabled && camera.gameObject.CompareTag("MainCamera"));

        // Screen units are world units, counted from the camera's position.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + position;
        }
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetTrigger(string name)
        {
            // A trigger stays set here until ResetTrigger is called; in Unity, a transition
            // consumes it.
            parameters[name] = true;
        }

        public void ResetTrigger(string name)
        {
            parameters[name] = false;
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
        }
    }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
            // Prints the object's name instead of playing a clip.
            Console.WriteLine("Sound: " + gameObject.name);
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}
