// Stand-in for Unity's maths, time, input, camera, 2D physics and components that hold data: only what the game's scripts call.
namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static bool operator ==(Vector3 a, Vector3 b) => Distance(a, b) < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();

        public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta) return target;
            float part = maxDistanceDelta / distance;
            return new(current.x + (target.x - current.x) * part, current.y + (target.y - current.y) * part, current.z + (target.z - current.z) * part);
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity => new();
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public const float PI = MathF.PI;
        public static int Max(int a, int b) => Math.Max(a, b);
        public static int Min(int a, int b) => Math.Min(a, b);
        public static float Cos(float f) => MathF.Cos(f);
        public static float Sin(float f) => MathF.Sin(f);
    }

    public static class Time
    {
        public static float time, deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class SerializeField : Attribute { }

    public enum KeyCode { E = 101, Mouse0 = 323 }

    // The host sets the keys that go down and the mouse position for one frame.
    public static class Input
    {
        public static readonly HashSet<KeyCode> down = new();
        public static Vector3 mousePosition { get; set; }
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);
    }

    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    // A screen point is the world point.
    public class Camera : Behaviour
    {
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault();
        public Ray ScreenPointToRay(Vector3 position) => new() { origin = position };
    }

    // A circle in x and y.
    public class Collider2D : Behaviour
    {
        public float radius;
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapCircleAll(Vector3 point, float radius) => Overlap(Object.FindObjectsOfType<Collider2D>(), point, radius).ToArray();

        public static RaycastHit2D[] GetRayIntersectionAll(Ray ray, float distance) => OverlapCircleAll(ray.origin, 0).Select(c => new RaycastHit2D { collider = c }).ToArray();

        internal static IEnumerable<Collider2D> Overlap(IEnumerable<Collider2D> colliders, Vector3 point, float radius) =>
            colliders.Where(c => Vector3.Distance(new(c.transform.position.x, c.transform.position.y), new(point.x, point.y)) <= c.radius + radius);
    }

    public class LineRenderer : Component
    {
        Vector3[] positions = [];
        public int positionCount { get => positions.Length; set => positions = new Vector3[value]; }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class Canvas : Behaviour { }

    public class Sprite : Object { }
}
