/*
 * Logs the world position of a nested child transform whenever moveComputer is called.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class TestScript : MonoBehaviour
{
	public virtual void moveComputer()
	{
		GameObject gameObject = GameObject.Find("playerStickLeft");
		// Requires the child path kicker/steerBottomA to exist under the found object.
		Debug.Log(RuntimeServices.op_Addition("Transform", gameObject.transform.Find("kicker").transform.Find("steerBottomA").transform.position));
	}
	
	public virtual void Main()
	{
	}
}
