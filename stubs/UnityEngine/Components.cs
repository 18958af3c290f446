// Stand-in for the Unity engine's built-in components and services (UnityEngine):
// plain data that the game reads and writes, with no collisions, rendering or audio.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Engine components kept as plain data: nothing collides, renders or plays sound, and the host
    /// sets input and reads results directly.
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation;

        /// <summary>
        /// Returns localScale alone, where Unity multiplies in every parent's scale.
        /// </summary>
        public Vector3 lossyScale { get { return localScale; } }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation.eulerAngles = value; } }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 pivot;
        public Vector2 anchoredPosition;
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Subtracts the rect's position only; Unity also accounts for camera, rotation and
            // scale.
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;

        internal Vector3 force;

        // The force moves the body at the next physics step.
        public void AddForce(Vector3 force)
        {
            this.force += force;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size;
    }

    public class Collision
    {
        public Collider collider;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    // A blank placeholder for the game's art.
    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class LineRenderer : Component
    {
        Vector3[] positions = new Vector3[2];
        public float startWidth;

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }

        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    public class Camera : Behaviour { }

    public class Canvas : Behaviour { }

    /// <summary>
    /// Held in memory and only for ints; Unity's PlayerPrefs persist between runs.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out int value) ? value : defaultValue; }

        public static void SetInt(string key, int value) { ints[key] = value; }

        public static void DeleteAll() { ints.Clear(); }
    }

    // What the host sets: the buttons held and the axes.
    public static class Input
    {
        public static bool[] mouseButtons = new bool[3];
        public static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetMouseButton(int button) { return mouseButtons[button]; }

        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float value) ? value : 0; }
    }
}
