/*
 * Logs the Kongregate connection at start and submits a "points" stat only while the API reports
 * it is connected.
 */
using UnityEngine;

public class KongregateAction : MonoBehaviour {

	// Use this for initialization
	private void Start () {
		if (Kongregate.isConnected)
		{
			print("Connected to Kongregate API");
		}
	}

	public static void SubmitPoints(int points)
	{
		if (Kongregate.isConnected)
		{
			Kongregate.SubmitStat("points", points);
		}
	}
}
