// A stand-in for the Unity engine, not the engine: box colliders on world axes, rays and the character controller.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class CharacterController : Collider
    {
        /// <summary>
        /// Moves by the whole motion with no collision, unlike Unity, whose Move stops at colliders
        /// and returns collision flags.
        /// </summary>
        public void Move(Vector3 motion) => transform.position += motion;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics
    {
        // The nearest box in front of the origin; a box that holds the origin is not hit, as in Unity.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = maxDistance };
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || (layerMask & 1 << c.gameObject.layer) == 0) continue;
                Vector3 centre = c.transform.position;
                // Each collider counts as a box on the world axes with its rotation ignored,
                // unlike Unity's true collider shapes.
                N.Vector3 low = ((centre - c.size * 0.5f).n - origin.n) / direction.n;
                N.Vector3 high = ((centre + c.size * 0.5f).n - origin.n) / direction.n;
                N.Vector3 enter = N.Vector3.Min(low, high), exit = N.Vector3.Max(low, high);
                float near = Math.Max(Math.Max(enter.X, enter.Y), enter.Z);
                if (near >= 0 && near <= Math.Min(Math.Min(exit.X, exit.Y), exit.Z) && near <= hitInfo.distance)
                    hitInfo = new RaycastHit { collider = c, distance = near };
            }
            return hitInfo.collider != null;
        }

        internal static bool Overlap(Vector3 centreA, Vector3 sizeA, Vector3 centreB, Vector3 sizeB)
        {
            N.Vector3 gap = N.Vector3.Abs((centreA - centreB).n) * 2 - (sizeA + sizeB).n;
            return gap.X < 0 && gap.Y < 0 && gap.Z < 0;
        }
    }
}
