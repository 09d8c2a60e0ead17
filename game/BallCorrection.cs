using Assets.Scripts.Global;
using UnityEngine;

/* Ball script responsible for ball collisions, used at ball object on scene */

public class BallCorrection : MonoBehaviour
{
    // will be set in the Unity IDE
    public float multiplier;

    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// Above a Y of 2.45 the ball is pushed down hard, and its horizontal velocity times the
    /// multiplier is added as force. At or below that height a smaller constant downward force
    /// keeps it on the table.
    /// </summary>
    void FixedUpdate()
    {
        const double liftForceToY = 2.45;
        Vector3 ballPosition = rigidbody.position;

        // while ball is above the stick, lift him down to its surface (wait until it is on it)
        if (ballPosition.y > liftForceToY)
        {
            rigidbody.AddForce(rigidbody.velocity.x * multiplier, -5000, rigidbody.velocity.z * multiplier);
        }
        else
        {
            rigidbody.AddForce(0, -500, 0);
        }
    }

    void OnTriggerEnter(Collider otherCollider)
    {
        string name = otherCollider.tag;
        if (name == "goal")
        {
            // Records the goal collider's object name for the pitch to read as a goal.
            GameScript.pitch.setCollisionObject(otherCollider.gameObject.name);
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        // Every kicker contact is recorded as the collision object, so the last kicker contact in
        // the list wins.
        foreach (ContactPoint contact in collision.contacts)
        {
            string contactName = contact.otherCollider.tag;
            if (contactName == "Untagged")
            {
                continue;
            }
            if (contactName.StartsWith("kicker"))
            {
                Vector3 impactForce = collision.impactForceSum;
                // A low upward impact sum marks the ball as under a kicker, and its position is
                // saved.
                if (impactForce.y < 1)
                {
                    GameScript.pitch.BallUnderPosition = GameScript.pitch.getBall().getPosition();
                }

                // refermo y speed when ball is going to the ground
                if (impactForce.y < 0)
                {
                    // A downward impact clears vertical velocity and vertical spin so the ball
                    // does not bounce.
                    rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0, rigidbody.velocity.z);
                    rigidbody.angularVelocity = new Vector3(rigidbody.angularVelocity.x, 0, rigidbody.angularVelocity.z);
                }
            }

            if (contactName.StartsWith("kicker"))
            {
                GameScript.pitch.setCollisionObject(contactName);
            }
        }
    }
}
