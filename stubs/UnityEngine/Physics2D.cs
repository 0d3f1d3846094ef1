// A plain stand-in for the Unity engine, not the engine itself: 2D bodies move by their velocity and
// overlapping boxes send trigger or collision messages; colliders never block movement.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics2D
    {
        internal static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        internal static void Simulate(float deltaTime)
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
                body.transform.position += (Vector3)(body.velocity * deltaTime);

            List<BoxCollider2D> boxes = Object.FindObjectsOfType<BoxCollider2D>().Where(b => b.enabled).ToList();
            var touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            foreach (BoxCollider2D a in boxes.Where(b => b.GetComponent<Rigidbody2D>() != null))
                foreach (BoxCollider2D b in boxes)
                    if (a != b && !touching.Contains((b, a)) && Overlap(a, b))
                        touching.Add((a, b));

            foreach ((BoxCollider2D, BoxCollider2D) pair in touching.Except(contacts).ToList()) Send(pair, "Enter");
            foreach ((BoxCollider2D, BoxCollider2D) pair in contacts.Except(touching).ToList()) Send(pair, "Exit");
            contacts = touching;
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position;
            // Boxes overlap by centre distance against half their summed sizes, ignoring offset,
            // scale and rotation, which Unity applies.
            return Math.Abs(pa.x - pb.x) < (a.size.x + b.size.x) / 2f && Math.Abs(pa.y - pb.y) < (a.size.y + b.size.y) / 2f;
        }

        static void Send((BoxCollider2D a, BoxCollider2D b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            foreach ((BoxCollider2D self, BoxCollider2D other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
                foreach (MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (trigger) Engine.Send(behaviour, "OnTrigger" + phase + "2D", other);
                    else Engine.Send(behaviour, "OnCollision" + phase + "2D", new Collision2D { gameObject = other.gameObject });
                }
        }
    }
}
