// Stand-in for the Unity engine: plain physics (boxes, no collision response), raycasts, the camera's ray.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.AI;

namespace UnityEngine;

public class Rigidbody : Component
{
    public Vector3 velocity;
    public float mass = 1f;
    public bool isKinematic;

    public void AddForce(Vector3 force) => velocity += force * (Time.deltaTime / mass);
    public void MovePosition(Vector3 position) => transform.position = position;
    public void MoveRotation(Quaternion rot) => transform.rotation = rot;
}

// A box of the given size around its transform's position.
public class Collider : Component
{
    public bool isTrigger;
    public Vector3 size = new Vector3(1, 1, 1);
    internal Vector3 Min => transform.position - size * 0.5f;
    internal Vector3 Max => transform.position + size * 0.5f;

    internal bool Overlaps(Collider o) => Enumerable.Range(0, 3).All(i => Min[i] < o.Max[i] && o.Min[i] < Max[i]);
}

/// <summary>
/// Tested as the same box as Collider, not as a sphere with a radius as in Unity.
/// </summary>
public class SphereCollider : Collider
{
}

public class Collision
{
    public GameObject gameObject;
}

public struct Ray
{
    public Vector3 origin, direction;

    public Ray(Vector3 origin, Vector3 direction) => (this.origin, this.direction) = (origin, direction.normalized);
}

public struct RaycastHit
{
    public Vector3 point;
}

// Looks straight down: screen point (x, y) is world (x, z) below the camera.
public class Camera : Behaviour
{
    public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

    public Ray ScreenPointToRay(Vector3 pos) => new Ray(new Vector3(pos.x, transform.position.y, pos.y), -Vector3.up);
}

public static class Physics
{
    static HashSet<(Collider, Collider)> touching = new();

    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
    {
        hitInfo = default;
        bool hit = false;
        foreach (var c in Object.FindObjectsOfType<Collider>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
        {
            float near = 0, far = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                float a = (c.Min[i] - ray.origin[i]) / ray.direction[i], b = (c.Max[i] - ray.origin[i]) / ray.direction[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            if (near <= far)
            {
                hit = true;
                maxDistance = near;
                hitInfo.point = ray.origin + ray.direction * near;
            }
        }
        return hit;
    }

    // Moves bodies and agents, then tells both objects of each pair that starts or stops overlapping.
    internal static void Step()
    {
        // Bodies keep their velocity with no gravity or drag, unlike Unity, where a Rigidbody
        // falls under gravity by default.
        foreach (var rb in Object.FindObjectsOfType<Rigidbody>().Where(rb => !rb.isKinematic))
            rb.transform.position += rb.velocity * Time.deltaTime;
        foreach (var agent in Object.FindObjectsOfType<NavMeshAgent>().Where(a => a.enabled)) agent.Move();

        var all = Object.FindObjectsOfType<Collider>();
        var now = new HashSet<(Collider, Collider)>();
        for (int i = 0; i < all.Length; i++)
            for (int j = i + 1; j < all.Length; j++)
                if (all[i].gameObject != all[j].gameObject && all[i].Overlaps(all[j])) now.Add((all[i], all[j]));

        foreach (var (a, b) in now.Except(touching)) Tell(a.isTrigger || b.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter", a, b);
        foreach (var (a, b) in touching.Except(now))
            if ((a.isTrigger || b.isTrigger) && all.Contains(a) && all.Contains(b)) Tell("OnTriggerExit", a, b);
        touching = now;
    }

    static void Tell(string message, Collider a, Collider b)
    {
        foreach (var (to, other) in new[] { (a, b), (b, a) })
            foreach (var script in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                script.Send(message, message == "OnCollisionEnter" ? new Collision { gameObject = other.gameObject } : other);
    }
}
