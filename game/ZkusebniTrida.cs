/*
 * Holds an empty constructor and a static method that writes a fixed message to the Unity log.
 */
using UnityEngine;

public class ZkusebniTrida  {

    public ZkusebniTrida()
    {
    }

    public static void Neco()
    {
        Debug.Log("Something");
    }
}
