// Stand-in for the Unity engine: value types, and components that only hold what the scripts set.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Animator : Component
    {
        public readonly List<string> triggers = new List<string>();

        /// <summary>
        /// Only records the trigger's name, unlike Unity, where a trigger drives the controller's
        /// state machine.
        /// </summary>
        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }
    }

    public class AudioSource : Component
    {
        public float volume = 1;
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;
    }

    public class Collider : Component
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}
