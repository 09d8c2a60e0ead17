/*
 * Tracks a timed challenge. updateTime counts total ticks and counts down an attempt window.
 * scoreUp and scoreDown change the score and stamp the tick of that change. tryDown closes an
 * attempt by recording score and stamp.
 */
using System.Collections.Generic;
namespace Assets.Scripts.Model
{
public class ChallengeCounter
{
	private readonly int challengeTime;
	
	private readonly List<int> listResults;

	private int tries;
	private int timeLeft;

	private int score;
	private int timeTotal;
	private int timeScore;

	public ChallengeCounter(int tries, int time)
	{
		this.challengeTime = time;
		this.listResults = new List<int>();

		this.tries = tries;
		timeLeft = time;
	}

	/// <summary>
	/// Records the pair even when no tries remain; with one try left, the first call returns true
	/// and the second returns false.
	/// </summary>
	public bool tryDown()
	{
		timeLeft = challengeTime;
		listResults.Add(score);
		listResults.Add(timeScore);
		if (tries > 0)
		{
			tries--;
			return true;
		}

		return false;
	}

	public void scoreUp()
	{
		timeScore = timeTotal;
		score++;
	}

	public void scoreDown()
	{
		timeScore = timeTotal;
		score--;
	}

	/// <summary>
	/// Returns false and restarts the window once it elapses; with a time of 0 that happens on
	/// every tick.
	/// </summary>
	public bool updateTime()
	{
		timeTotal++;
		timeLeft--;
		if (timeLeft <= 0)
		{
			timeLeft = challengeTime;
			return false;
		}
		return true;
	}

	public int getTimeTotal()
	{
		return timeTotal;
	}

	public int getTimeScore()
	{
		return timeScore;
	}

	public int getTimeLeft()
	{
		return timeLeft;
	}

	public int getScore()
	{
		return score;
	}

	public int getTries()
	{
		return tries;
	}

	/// <summary>
	/// For example, pairs (3,120) and (4,250) give "3;120;4;250;".
	/// </summary>
	public string getResults()
	{
		string results = "";
		for (int i = 0; i < listResults.Count; i++)
		{
			results += listResults[i] + ";";
		}
		return results;
	}
}
}
