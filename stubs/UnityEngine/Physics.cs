// Stand-in for the Unity engine: plain 2D physics, with no gravity and no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

[Flags]
public enum RigidbodyConstraints2D
{
    FreezePosition = 3,
    FreezeAll = 7
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float angularVelocity;
    public RigidbodyConstraints2D constraints;
    /// <summary>
    /// Adds the torque straight to the angular velocity, whereas Unity divides it by the body's
    /// inertia over the physics step.
    /// </summary>
    public void AddTorque(float torque) => angularVelocity += torque;
}

public class Collider2D : Component
{
    public Vector2 size = new Vector2(1, 1);
    public bool isTrigger;
    internal List<Collider2D> touching = new();
    /// <summary>
    /// Boxes here stay axis aligned and ignore rotation.
    /// </summary>
    internal bool Overlaps(Vector2 center, Vector2 extent) => Mathf.Abs(center.x - transform.position.x) * 2 < size.x + extent.x && Mathf.Abs(center.y - transform.position.y) * 2 < size.y + extent.y;
}

public struct RaycastHit2D
{
    public Collider2D collider;
}

public static class Physics2D
{
    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
    {
        RaycastHit2D hit = new RaycastHit2D();
        float length = MathF.Sqrt(direction.x * direction.x + direction.y * direction.y);
        foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>().Where(c => (1 << c.gameObject.layer & layerMask) != 0))
        {
            float enter = 0, exit = distance;
            Slab(origin.x, direction.x / length, c.transform.position.x, c.size.x, ref enter, ref exit);
            Slab(origin.y, direction.y / length, c.transform.position.y, c.size.y, ref enter, ref exit);
            if (enter <= exit)
            {
                distance = enter;
                hit.collider = c;
            }
        }
        return hit;
    }

    static void Slab(float origin, float direction, float center, float size, ref float enter, ref float exit)
    {
        float a = (center - size / 2 - origin) / direction, b = (center + size / 2 - origin) / direction;
        enter = Math.Max(enter, Math.Min(a, b));
        exit = Math.Min(exit, Math.Max(a, b));
    }
}
