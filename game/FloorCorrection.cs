/*
 * Unity component whose Start, Update and OnCollisionStay handlers are all empty.
 */
using Assets.Scripts.Global;
using Assets.Scripts.Model;
using Assets.Scripts.Steering;
using UnityEngine;

public class FloorCorrection : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    void OnCollisionStay(Collision collision)
    {
    }
}
