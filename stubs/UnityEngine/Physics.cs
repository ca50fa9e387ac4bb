// A plain stand-in for the Unity engine, not Unity's code: 2D colliders as boxes, bodies, cameras and
// the components that only hold what the scripts set.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Component
    {
        internal virtual Vector2 Size => new Vector2(1, 1);

        // The box is centred on the transform's position
        internal bool Overlaps(Vector2 center, Vector2 size) =>
            System.Math.Abs(transform.position.x - center.x) * 2 < Size.x + size.x &&
            System.Math.Abs(transform.position.y - center.y) * 2 < Size.y + size.y;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Size => size;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        internal static IEnumerable<Collider2D> Active() =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>());

        // The callers pass a zero direction: the point itself is tested
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) =>
            new RaycastHit2D { collider = Active().FirstOrDefault(c => c.Overlaps(origin, Vector2.zero)) };

        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle) =>
            Active().Where(c => c.Overlaps(point, size)).ToArray();
    }

    public class Rigidbody2D : Component
    {
        public Vector2 position => transform.position;
        public void MovePosition(Vector2 position) => transform.position = position;
    }

    public class Camera : Component
    {
        public static Camera main => Object.FindObjectOfType<Camera>();

        // Screen units are world units
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class Canvas : Component
    {
        public float scaleFactor = 1f;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
    }
}
