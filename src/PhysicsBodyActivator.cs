using UnityEngine;

/// <summary>
/// Automatically turn off physics bodies if object
/// is not visible by the camera or sleeping at specific defined position.
/// </summary>
public class PhysicsBodyActivator : MonoBehaviour
{
    
    public StartMode disableOnStart = StartMode.SimulateOnStart;

    private float savedAngularSpeed;
    private Vector2 savedVelocity;
    private Collider2D[] colliders;

    public enum StartMode
    {
        DontDisable, // Do not do anything on the start
        SleepOnStart,
        SimulateOnStart
    }

    private void Start()
    {
        // Get all colliders and store in the array
        colliders = GetComponents<Collider2D>();

        if (rigidbody2D != null)
        {
            switch (disableOnStart)
            {
                case StartMode.SimulateOnStart:
                    EnableBody(false);
                    break;
                case StartMode.SleepOnStart:
                    rigidbody2D.Sleep();
                    break;
                default:
                    break;
            }
        }
    }

    private void EnableBody(bool value)
    {
        // Iterate through all colliders
        foreach (Collider2D coll in colliders)
        {
            // Enable/disable physics
            coll.enabled = value;
            
        }

        // If it has rigid body attached
        if (rigidbody2D != null)
        {
            if (!value)
            {
                // Remember angular speed
                savedAngularSpeed = rigidbody2D.angularVelocity;
                savedVelocity = rigidbody2D.velocity;
                // Zero it
                rigidbody2D.angularVelocity = 0f;
                rigidbody2D.velocity = Vector2.zero;
                // Make the body sleep
                rigidbody2D.Sleep();
            }
            else
				// Enable again
            {
                rigidbody2D.angularVelocity = savedAngularSpeed;
                rigidbody2D.velocity = savedVelocity;
            }
        }
    }

    private void OnBecameInvisible()
    {
        // Only for objects with rigid body attached
        if (rigidbody2D != null)
        {
            EnableBody(false);
        }
    }

    private void OnBecameVisible()
    {
        // Only for objects with rigid body attached
        if (rigidbody2D != null)
        {
            EnableBody(true);
        }
    }
}
