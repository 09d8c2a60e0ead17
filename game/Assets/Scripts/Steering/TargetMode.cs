/*
 * Declares TargetMode with four values: level-relative, z-relative, relative and absolute.
 */
using Assets.Scripts.Global;
using Assets.Scripts.Rigidbodies;
using Assets.Scripts.Utils;
namespace Assets.Scripts.Steering
{
    public enum TargetMode
    {
        LEVELRELATIVE, ZRELATIVE, RELATIVE, ABSOLUTE
    }; 
} 
