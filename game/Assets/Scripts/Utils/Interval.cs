/*
 * Static tests for whether a number lies between two bounds or within a symmetric range around a
 * middle, plus a measure of how much of one interval another covers. Bounds may come in either
 * order and are swapped first; the Open tests include both endpoints, the Closed tests exclude
 * them.
 */
using UnityEngine;
using System;

namespace Assets.Scripts.Utils
{
    public sealed class Interval
    {
        /// <summary>
        /// Private, so the class cannot be instantiated; every member is static.
        /// </summary>
        private Interval()
        {
        }

        /// <summary>
        /// Widens middle by the absolute range on both sides and tests with ends included, so a
        /// negative range acts like its absolute value: num 5, middle 4, range -1 gives [3, 5] and
        /// returns true.
        /// </summary>
        public static bool isInOpenRange(double num, double middle, double range)
        {
            range = Math.Abs(range);
            return isInOpenInterval(num, middle - range, middle + range);
        }

        public static bool isInClosedRange(double num, double middle, double range)
        {
            range = Math.Abs(range);
            return isInClosedInterval(num, middle - range, middle + range);
        }

        public static bool isInOpenInterval(double num, double a, double b)
        {
            if (a > b)
            {
                double help = b;
                b = a;
                a = help;
            }

            if (num >= a && num <= b)
            {
                return true;
            }
            return false;
        }

        public static bool isInClosedInterval(double num, double a, double b)
        {
            if (a > b)
            {
                double help = b;
                b = a;
                a = help;
            }

            if (num > (a) && num < (b))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the share of the second interval's length that the first covers, from 0 to 1:
        /// with first [0, 10] and second [8, 12], only a2 lies strictly inside, so (10 - 8) / 4 =
        /// 0.5. Intervals that merely touch at an endpoint give 0.
        /// </summary>
        public static double intersectionClosed(double a1, double b1, double a2, double b2)
        {
            double help;
            if (a1 > b1)
            {
                help = b1;
                b1 = a1;
                a1 = help;
            }

            double help2;
            if (a2 > b2)
            {
                help2 = b2;
                b2 = a2;
                a2 = help2;
            }

            // The second interval's length is the denominator in every case; if it is zero and its
            // point lies strictly inside the first interval, the ratio is infinite and is clamped
            // to 1 below.
            double originCoef = Math.Abs(b2 - a2);
            double newCoef = 0.0;
            if (isInClosedInterval(a2, a1, b1))
            {
                newCoef = Math.Abs(b1 - a2) / originCoef;
            }

            // When both ends of the second interval lie inside the first, this overwrites the
            // earlier result: first [0, 10] and second [2, 4] give (4 - 0) / 2 = 2, clamped to 1.
            if (isInClosedInterval(b2, a1, b1))
            {
                newCoef = Math.Abs(b2 - a1) / originCoef;
            }

            // A second interval that covers the whole first one overlaps it by the first's length.
            if (a2 <= a1 && b2 >= b1)
            {
                newCoef = Math.Abs(b1 - a1) / originCoef;
            }

            if (newCoef > 1.0)
            {
                newCoef = 1.0;
            }

            return newCoef;
        }
    }

    /// <summary>
    /// The range tests of Interval, called on the number itself.
    /// </summary>
    public static class IntervalExtensions
    {
        public static bool isInOpenRange(this double num, double middle, double range)
        {
            return Interval.isInOpenRange(num, middle, range);
        }

        public static bool isInOpenInterval(this double num, double a, double b)
        {
            return Interval.isInOpenInterval(num, a, b);
        }
    }
}
