// A plain stand-in for the Unity engine, not Unity: what src/ calls, a frame loop and scene loading.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public struct Vector2(float x, float y) {
        public float x = x, y = y;
        public static Vector2 up => new(0, 1);
        public static Vector2 down => new(0, -1);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float f) => new(a.x * f, a.y * f);
        public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    }

    public struct Vector3(float x, float y, float z) {
        public float x = x, y = y, z = z;
    }

    public struct Quaternion {
        public float z;
        public static Quaternion identity => new();
    }

    public static class Mathf {
        public static float Lerp(float a, float b, float t) => a + (b - a) * t;
    }

    public static class Random {
        public static float Range(float a, float b) => a + (b - a) * System.Random.Shared.NextSingle();
    }

    public static class Time {
        /// <summary>
        /// Fixed at a sixtieth of a second, unlike Unity, where deltaTime is the measured length of
        /// the last frame.
        /// </summary>
        public static float deltaTime => 1f / 60;
    }

    public static class Input {
        public static Dictionary<string, float> axes = new();
        public static HashSet<string> buttonsDown = new();
        public static float GetAxis(string name) => axes.GetValueOrDefault(name);
        public static bool GetButtonDown(string name) => buttonsDown.Contains(name);
    }

    public static class LayerMask {
        public static int GetMask(params string[] names) => names.Sum(n => 1 << Array.IndexOf(new[] { "Default", "Jumpable" }, n));
    }

    public static class PlayerPrefs {
        /// <summary>
        /// Prefs are kept only in memory and are lost when the process ends, unlike Unity, which
        /// stores them on disk.
        /// </summary>
        static Dictionary<string, object> prefs = new();
        public static string GetString(string key, string value) => prefs.GetValueOrDefault(key) as string ?? value;
        public static float GetFloat(string key, float value) => prefs.GetValueOrDefault(key) is float f ? f : value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public class Object {
        /// <summary>
        /// Removes at once, unlike Unity, which destroys objects only after the current update
        /// loop.
        /// </summary>
        public static void Destroy(Object o){
            if (o is Component c) c.gameObject.components.Remove(c);
            else SceneManager.objects.Remove((GameObject)o);
        }
    }

    public class GameObject : Object {
        public string name, tag = "Untagged";
        public int layer;
        public bool activeSelf = true;
        public Transform transform = new();
        public List<Component> components = new();

        public GameObject(string name, params Type[] types){
            this.name = name;
            components.Add(transform);
            components.AddRange(types.Select(t => (Component)Activator.CreateInstance(t)));
            components.ForEach(c => c.gameObject = this);
            SceneManager.objects.Add(this);
        }

        public void SetActive(bool value){ activeSelf = value; }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 up => new(-MathF.Sin(rotation.z * MathF.PI / 180), MathF.Cos(rotation.z * MathF.PI / 180), 0);
        /// <summary>
        /// Only the z angle changes and x and y are ignored, unlike Unity, which rotates about all
        /// three axes.
        /// </summary>
        public void Rotate(float x, float y, float z){ rotation.z += z; }
    }

    public class AudioSource : Component {
        public float time;
        bool played;
        /// <summary>
        /// Reports playing for half a second of advanced time after Play, whatever the clip, unlike
        /// Unity, where this follows the clip's real playback.
        /// </summary>
        public bool isPlaying => played && time < 0.5f;
        public void Play(){ played = true; }
    }

    public class ParticleSystem : Component {
        /// <summary>
        /// Empty body: nothing is emitted, unlike Unity.
        /// </summary>
        public void Play(){ }
    }

    public class MeshRenderer : Component { }

    public class SpriteRenderer : Component {
        public bool flipX;
    }

    public class Rigidbody2D : Component {
        public Vector2 velocity;
        public float angularVelocity;
    }

    public class Collider2D : Component {
        public bool enabled = true, isTrigger;
    }

    public class BoxCollider2D : Collider2D {
        public Vector2 size = new(1, 1);
    }

    public class Collision2D {
        public Collider2D collider;
    }

    public struct RaycastHit2D {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D {
        // Walks the ray in steps of a hundredth until it is inside a box.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask){
            for (float t = 0; t <= distance; t += 0.01f){
                BoxCollider2D box = SceneManager.All<BoxCollider2D>().Find(c => c.enabled && (layerMask >> c.gameObject.layer & 1) == 1 && SceneManager.Overlap(origin + direction * t, c.transform.position, c.size));
                if (box != null) return new RaycastHit2D { collider = box };
            }
            return new();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager {
        public static Dictionary<string, Action> scenes = new();
        public static List<GameObject> objects = new();
        static HashSet<object> contacts = new();
        static HashSet<MonoBehaviour> started = new();

        public static void LoadScene(string name){
            // The new scene is built inside this call, unlike Unity, where a scene loaded this way
            // is ready only on the next frame.
            objects.Clear();
            scenes[name]();
        }

        internal static List<T> All<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();

        internal static bool Overlap(Vector2 p, Vector2 q, Vector2 size) => MathF.Abs(p.x - q.x) <= size.x / 2 && MathF.Abs(p.y - q.y) <= size.y / 2;

        // One frame: bodies and audio, then new contacts, then the scripts' Start and Update.
        public static void Frame(){
            float dt = Time.deltaTime;
            foreach (Rigidbody2D rb in All<Rigidbody2D>()){
                rb.velocity.y -= 9.81f * dt;
                rb.transform.position.x += rb.velocity.x * dt;
                rb.transform.position.y += rb.velocity.y * dt;
                rb.transform.rotation.z += rb.angularVelocity * dt;
            }
            foreach (AudioSource audio in All<AudioSource>().FindAll(a => a.isPlaying)) audio.time += dt;
            List<BoxCollider2D> colliders = All<BoxCollider2D>().FindAll(c => c.enabled);
            HashSet<object> touching = new();
            for (int i = 0; i < colliders.Count; i++){
                for (int j = i + 1; j < colliders.Count; j++){
                    BoxCollider2D a = colliders[i], b = colliders[j];
                    if (!Overlap(a.transform.position, b.transform.position, a.size + b.size)) continue;
                    touching.Add((a, b));
                    // Only enter messages are sent, never stay or exit ones, unlike Unity.
                    if (!contacts.Contains((a, b))){
                        string message = a.isTrigger || b.isTrigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D";
                        Send(a.gameObject, message, b);
                        Send(b.gameObject, message, a);
                    }
                    Land(a, b);
                    Land(b, a);
                }
            }
            contacts = touching;
            foreach (MonoBehaviour script in All<MonoBehaviour>()){
                if (started.Add(script)) Call(script, "Start");
                Call(script, "Update");
            }
            Input.buttonsDown.Clear();
        }

        // A falling body on a solid collider without a body is set on top of it.
        static void Land(BoxCollider2D a, BoxCollider2D b){
            Rigidbody2D rb = a.GetComponent<Rigidbody2D>();
            if (rb == null || rb.velocity.y >= 0 || b.isTrigger || b.GetComponent<Rigidbody2D>() != null) return;
            a.transform.position.y = b.transform.position.y + (a.size.y + b.size.y) / 2;
            rb.velocity.y = 0;
        }

        static void Send(GameObject o, string message, Collider2D other){
            object argument = message == "OnTriggerEnter2D" ? other : new Collision2D { collider = other };
            o.components.OfType<MonoBehaviour>().ToList().ForEach(script => Call(script, message, argument));
        }

        static void Call(MonoBehaviour script, string message, params object[] arguments){
            script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, arguments);
        }
    }
}
