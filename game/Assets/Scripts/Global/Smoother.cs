/*
 * Smooths stick input with a fixed-size ring buffer of recent StickVectors and returns their
 * average. Slots start filled with zeroValue, so early averages are diluted. When the buffered
 * shifts disagree in sign, the result collapses to a fresh StickVector instead of an average.
 */
using System;
namespace Assets.Scripts.Global
{
	using StickVector = Assets.Scripts.Steering.StickVector;
	using UnityEngine;

	public class Smoother
	{
		private StickVector[] listHistory;
		private int iNextUpdateSlot;
		private readonly StickVector zeroValue;

		public Smoother(int sampleSize, StickVector zeroValue)
		{
			this.listHistory = new StickVector[sampleSize];
			for (int i = 0; i < listHistory.Length; i++)
			{
				// Pre-filling every slot means the average divides by the full sampleSize from the
				// first update.
				this.listHistory[i] = zeroValue;
			}
			this.zeroValue = zeroValue;
			this.iNextUpdateSlot = 0;
		}

		public StickVector update(StickVector mostRecentValue)
		{
			// Overwrites the oldest slot, then wraps the index so the buffer cycles through every
			// slot.
			listHistory[iNextUpdateSlot++] = mostRecentValue;
			if (iNextUpdateSlot == listHistory.Length)
			{
				iNextUpdateSlot = 0;
			}

			StickVector avg = zeroValue;
			bool positive = false, negative = false;
			for (int i = 0; i < listHistory.Length; i++)
			{
				if (Math.Sign(listHistory[i].getStickShift()) > 0)
				{
					positive = true;
				}
				else if (Math.Sign(listHistory[i].getStickShift()) < 0)
				{
					negative = true;
				}
				avg = avg.add(listHistory[i]);
			}
			// A positive and a negative shift anywhere in the buffer suppress the average
			// entirely. Zero shifts set neither flag.
			if (positive && negative)
			{
				return new StickVector();
			}
			// The divisor is always the full buffer length, including slots that still hold
			// zeroValue.
			avg = avg.divide(listHistory.Length);
			return avg;
		}
	}

}
