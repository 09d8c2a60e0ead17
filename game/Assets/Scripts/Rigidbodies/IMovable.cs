/*
 * Contract for a moving body fed by GlobalWrapper data, exposing current and future positions,
 * velocities and a numeric property array.
 */
using Assets.Scripts.Global;
namespace Assets.Scripts.Rigidbodies
{
    public interface IMovable
    {
        void UpdateWrapper(GlobalWrapper globalWrapper);

        Vector3D getPosition();
        Vector3D getFuturePosition();

        double[] getProperties();
        
        Vector3D getVelocity();
        Vector3D getAngularVelocity();
    }
} 
