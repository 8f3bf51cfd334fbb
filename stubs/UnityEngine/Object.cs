// Stand-in for Unity's UnityEngine.Object: the base of what the engine owns, with its name,
// Instantiate, Destroy, and Unity's null, under which a destroyed object equals null.
namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        internal bool destroyed;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Instantiate(original, position, rotation, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            GameObject clone = Engine.Clone((GameObject)original, parent);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.Print($"instantiated {clone.name} at {position}");
            if (Engine.loaded && clone.activeInHierarchy)
            {
                Engine.Activate(clone, true);
            }
            return clone;
        }

        /// <summary>
        /// The cast throws for anything but a GameObject, unlike Unity, which also destroys
        /// components and assets passed to it.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            Engine.ScheduleDestroy((GameObject)obj, t);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return this == other as Object;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
