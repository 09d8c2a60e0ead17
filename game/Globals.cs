/*
 * Declares a serializable Unity component with an empty virtual Main method.
 */
using System;
using UnityEngine;

[Serializable]
public class Globals : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
