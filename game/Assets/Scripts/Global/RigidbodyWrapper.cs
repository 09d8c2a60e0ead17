/*
 * Immutable snapshot of a body's velocity, angular velocity and position; Vector3 is a struct, so
 * the stored values are copies that later physics steps do not change.
 */
using UnityEngine;

namespace Assets.Scripts.Global
{
public class RigidbodyWrapper
{
    private readonly Vector3 velocity;
    private readonly Vector3 angularVelocity;
    private readonly Vector3 position;

    public RigidbodyWrapper(Vector3 velocity, Vector3 angularVelocity, Vector3 position)
    {
        this.velocity = velocity;
        this.angularVelocity = angularVelocity;
        this.position = position;
    }

    public Vector3 Velocity
    {
        get { return velocity; }
    }

    public Vector3 AngularVelocity
    {
        get { return angularVelocity; }
    }

    public Vector3 Position
    {
        get { return position; }
    }

}
}
