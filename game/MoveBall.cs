/*
 * Unity component whose per-frame Update and Main methods are both empty.
 */
using System;
using UnityEngine;

[Serializable]
public class MoveBall : MonoBehaviour
{
	public virtual void Update()
	{
	}
	
	public virtual void Main()
	{
	}
}
