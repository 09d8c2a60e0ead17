/*
 * Describes a kicker's reach on the table: an x span 20 units either side of its rod's x and a z
 * band in two widths. The constructor raises the given bottom by offset and lowers the given top
 * by offset, so the full band contains the easy band. All z tests need top <= z <= bottom. The
 * reach checks combine these band tests with x tests that use the ±20 span, the rod center, or
 * three x areas around the center.
 */
using System;

namespace Assets.Scripts.Model
{
    public class Zone
    {
        private readonly double left;
        private readonly double right;
        private readonly double center;
        private readonly double bottom;
        private readonly double bottomEasy;
        private readonly double top;

        private readonly double topEasy;

        private readonly double offset;

        private static readonly double range = 20;

        public Zone(double center, double bottom, double top, double offset)
        {
            this.center = center;
            // Here left is the larger x and right the smaller, and isBetween accepts right <= x <=
            // left. Example: center -30 gives right -50 and left -10.
            this.left = center + range;
            this.right = center - range;
            this.bottom = bottom + offset;
            this.bottomEasy = bottom;
            this.top = top - offset;
            this.topEasy = top;
            this.offset = offset;
        }

        public double getLeft()
        {
            return left;
        }

        public double getRight()
        {
            return right;
        }

        public double getCenter()
        {
            return center;
        }

        public bool isBetween(double x)
        {
            if ((x <= left) && (x >= right))
            {
                return true;
            }
            return false;
        }

        public bool isInside(double x, double z)
        {
            if (isBetween(x) && isInHorizont(z))
            {
                return true;
            }
            return false;
        }

        public bool isInsideReachable(double x, double z)
        {
            // x is not checked; only the full z band matters.
            if (isInHorizont(z))
            {
                return true;
            }
            return false;
        }

        public bool isEasilyReachable(double x, double z)
        {
            // Needs x within 7.5 of the center (area one) and z inside the easy band.
            if (returnVerticalArea(x) == VerticalArea.one && isInEasilyReachableHorizont(z))
            {
                return true;
            }
            return false;
        }

        public bool isVerticallyEasilyReachable(double x, double z)
        {
            if (isInsideReachable(x, z) && isInEasilyReachableHorizont(z))
            {
                return true;
            }
            return false;
        }

        public bool isHardlyReachable(double x, double z)
        {
            if (isInsideReachable(x, z) && isInHardlyReachableHorizont(z))
            {
                return true;
            }
            return false;
        }

        public bool isInEasilyReachableHorizont(double z)
        {
            if (z <= bottomEasy && z >= topEasy)
            {
                return true;
            }
            return false;
        }

        public bool isInHardlyReachableHorizont(double z)
        {
            // True only in the outer strips, of width offset, at each end of the full band.
            return !isInEasilyReachableHorizont(z) && isInHorizont(z);
        }

        public bool isInHorizont(double z)
        {
            if (z <= bottom && z >= top)
            {
                return true;
            }
            return false;
        }

        public bool isInSight(double x, double z)
        {
            if (z <= bottom && z >= top && x > center)
            {
                return true;
            }
            return false;
        }

        // Used at defense. Mostly its the same as !isInSight.
        public bool isBehind(double x, double z)
        {
            // The 2-unit margin means an x from center - 2 up to center counts as neither in sight
            // nor behind.
            if (z <= bottom && z >= top && x < center - 2)
            {
                return true;
            }
            return false;
        }

        public double getBottom()
        {
            return bottom;
        }

        public double getTop()
        {
            return top;
        }

        public double getBottomEasy()
        {
            return bottomEasy;
        }

        public double getTopEasy()
        {
            return topEasy;
        }

        // Order of real positions are like this. Top ... (A) ... Bottom.
        public bool isInUpperHalf(double z)
        {
            // top is the smaller z, so the half toward top counts as upper, and the midpoint
            // itself counts too. Example: top -10 and bottom 6 give a midpoint of -2.
            if (z <= (this.top + this.bottom) / 2)
            {
                return true;
            }
            return false;
        }

        public double getZoneHorizontalPosition()
        {
            // Returns 0 when the band strictly straddles z = 0, otherwise the sign of its
            // midpoint. Example: top -12 and bottom -2 give -1.
            if (this.top < 0 && this.bottom > 0)
            {
                return 0;
            }
            return Math.Sign(((this.top + this.bottom) / 2));
        }

        public VerticalArea returnVerticalArea(double x)
        {
            double center = this.center;
            // Area one lies within 7.5 of the center, area two in the next 7.5 on either side, and
            // area three beyond 15. Example: with center 0, x 10 gives two and x -20 gives three.
            // An x exactly 15 from the center fails the strict tests of area three.
            if (Utils.Interval.isInClosedInterval(x, center - 7.5, center + 7.5))
            {
                return VerticalArea.one;
            }
            if (Utils.Interval.isInOpenInterval(x, center - 7.5 - 7.5, center - 7.5) || Utils.Interval.isInOpenInterval(x, center + 7.5, center + 7.5 + 7.5))
            {
                return VerticalArea.two;
            }
            if (x < center - 7.5 - 7.5 || x > center + 7.5 + 7.5)
            {
                return VerticalArea.three;
            }
            Global.MyLog.info("WARNING: Is not inside any area, returning null");
            return VerticalArea.none;
        }

        public enum VerticalArea { one, two, three, none }
    }
}
