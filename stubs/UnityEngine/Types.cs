// Stand-in for Unity's value types, colliders, audio and web classes: only the members the game's
// scripts call. Colliders are boxes in x and y, without rotation; audio records what is played;
// WWW does real HTTP with HttpClient.
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) => (this.x, this.y) = (x, y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) => (this.x, this.y, this.z) = (x, y, z);

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        // 与 Unity 一样近似相等
        public static bool operator ==(Vector3 a, Vector3 b) { var d = a - b; return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f; }
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();

        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
        /// <summary>
        /// Only x and y are printed, with at most one decimal, unlike Unity, which prints all three
        /// components.
        /// </summary>
        public override string ToString() => $"({x:0.#}, {y:0.#})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
        // 旋转不参与移动: 按 t 线性插值, t 为 1 时就是 b
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) => System.Math.Abs(f);
        public static float Clamp01(float f) => System.Math.Clamp(f, 0, 1);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>
        /// max is never returned here because NextDouble stays below 1, unlike Unity's float Range,
        /// which can return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
        public static Color red => new Color(1, 0, 0);
    }

    /// <summary>
    /// This Rigidbody has no members and moves nothing, with no gravity or forces as in Unity; it
    /// only marks what attachedRigidbody finds.
    /// </summary>
    public class Rigidbody : Component { }

    public class Collider : Behaviour
    {
        public bool isTrigger;
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody r) return r;
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 s = transform.lossyScale, os = other.transform.lossyScale;
            var d = transform.position + Vector3.Scale(s, center) - other.transform.position - Vector3.Scale(os, other.center);
            return System.Math.Abs(d.x) * 2 < System.Math.Abs(size.x * s.x) + System.Math.Abs(other.size.x * os.x)
                && System.Math.Abs(d.y) * 2 < System.Math.Abs(size.y * s.y) + System.Math.Abs(other.size.y * os.y);
        }
    }

    public class Collision
    {
        public Collider collider;
        // 与 Unity 一样: 碰到的刚体的 Transform, 没有刚体时是碰撞体自己的
        public Transform transform => ((Component)collider.attachedRigidbody ?? collider).transform;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public static readonly List<string> played = new List<string>();
        public AudioClip clip;
        public void Play()
        {
            if (enabled && gameObject.activeInHierarchy) played.Add(clip?.name);
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WWWForm
    {
        internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
        public void AddField(string fieldName, string value) => fields[fieldName] = value;
    }

    public class WWW
    {
        static readonly HttpClient http = new HttpClient();
        readonly Task<string> request;

        public WWW(string url) => request = Fetch(url, null);
        public WWW(string url, WWWForm form) => request = Fetch(url, form);

        static async Task<string> Fetch(string url, WWWForm form)
        {
            var answer = form == null ? await http.GetAsync(url) : await http.PostAsync(url, new FormUrlEncodedContent(form.fields));
            answer.EnsureSuccessStatusCode();
            return await answer.Content.ReadAsStringAsync();
        }

        public bool isDone => request.IsCompleted;
        public string text => request.IsCompletedSuccessfully ? request.Result : "";
        public string error => request.IsFaulted ? request.Exception.InnerException.Message : null;
    }
}
