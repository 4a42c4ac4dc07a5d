// Stand-in for Unity's Rigidbody2D and the 3D Rigidbody/Collider: velocity, gravity and forces, integrated each frame.
namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic = 0,
        Kinematic = 1,
        Static = 2,
    }

    public enum ForceMode2D
    {
        Force = 0,
        Impulse = 1,
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public float gravityScale = 1f;

        public float mass = 1f;

        public bool simulated = true;

        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;

        internal Vector2 force;

        public Rigidbody2D()
        {
            PhysicsWorld2D.RegisterBody(this);
        }

        public bool isKinematic
        {
            get => bodyType == RigidbodyType2D.Kinematic;
            set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic;
        }

        /// <summary>Force acts over the next step; Impulse changes the velocity at once. Only dynamic bodies respond.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType != RigidbodyType2D.Dynamic)
            {
                return;
            }
            if (mode == ForceMode2D.Impulse)
            {
                velocity = new Vector2(velocity.x + force.x / mass, velocity.y + force.y / mass);
            }
            else
            {
                this.force = new Vector2(this.force.x + force.x, this.force.y + force.y);
            }
        }

        internal void Integrate(float dt)
        {
            Vector2 f = force;
            force = new Vector2(0f, 0f);
            if (!simulated || bodyType == RigidbodyType2D.Static)
            {
                return;
            }
            if (bodyType == RigidbodyType2D.Dynamic)
            {
                velocity = new Vector2(
                    velocity.x + f.x / mass * dt,
                    velocity.y + (PhysicsWorld2D.Gravity * gravityScale + f.y / mass) * dt);
            }
            PhysicsWorld2D.Move(transform, velocity.x * dt, velocity.y * dt, 0f);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public float mass = 1f;

        public bool useGravity = true;

        public bool isKinematic;

        internal Vector3 force;

        public Rigidbody()
        {
            PhysicsWorld2D.RegisterBody(this);
        }

        public void AddForce(Vector3 force)
        {
            this.force = new Vector3(this.force.x + force.x, this.force.y + force.y, this.force.z + force.z);
        }

        /// <summary>A force given in the body's own axes.</summary>
        public void AddRelativeForce(float x, float y, float z)
        {
            AddForce(transform.rotation * new Vector3(x, y, z));
        }

        internal void Integrate(float dt)
        {
            Vector3 f = force;
            force = new Vector3(0f, 0f, 0f);
            // Unity never lets an object carry both kinds of body; where both are present the 2D one moves it.
            if (isKinematic || gameObject.GetComponent<Rigidbody2D>() != null)
            {
                return;
            }
            float g = useGravity ? PhysicsWorld2D.Gravity : 0f;
            velocity = new Vector3(velocity.x + f.x / mass * dt, velocity.y + (g + f.y / mass) * dt, velocity.z + f.z / mass * dt);
            PhysicsWorld2D.Move(transform, velocity.x * dt, velocity.y * dt, velocity.z * dt);
        }
    }

    /// <summary>3D collider: only its type is used. No 3D shapes exist here, so no 3D trigger messages are sent.</summary>
    public class Collider : Component
    {
    }
}
