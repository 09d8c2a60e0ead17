/*
 * Holds three integer channels fixed at construction and compares colours by value with a matching
 * hash. New colours come from a rounded per-step difference toward a target and from a
 * channel-wise sum; no channel is clamped to any range.
 */
using System;

namespace Assets.Scripts.Utils
{
    public class RGBColor
    {
        private readonly int r;
        private readonly int g;
        private readonly int b;

        public RGBColor(int r, int g, int b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
        }

        public int getR()
        {
            return this.r;
        }

        public int getG()
        {
            return this.g;
        }

        public int getB()
        {
            return this.b;
        }

        public override bool Equals(System.Object obj)
        {
            if (obj == this)
            {
                return true;
            }
            
            RGBColor other = obj as RGBColor;
            if (other == null)
            {
                return false;
            }

            return this.r == other.r && this.g == other.g && this.b == other.b;
        }

        public override int GetHashCode()
        {
            // Combines the channels with multiplier 31, so colours that Equals treats as equal,
            // which requires all three channels to match, always hash alike.
            return (this.r * 31 + this.g) * 31 + this.b;
        }

        public override String ToString()
        {
            return "(" + r + "," + g + "," + b + ")";
        }

        /// <summary>
        /// Divides each channel's distance to the target by timeDivisionUnit and rounds toward
        /// positive infinity: r going from 0 to 255 over 10 gives 26, and from 255 to 0 over 10
        /// gives -25.
        /// </summary>
        public RGBColor getGradientDifference(RGBColor targetColor, double timeDivisionUnit)
        {
            return new RGBColor((int)Math.Ceiling((targetColor.getR() - this.getR()) / timeDivisionUnit), 
                                (int)Math.Ceiling((targetColor.getG() - this.getG()) / timeDivisionUnit), 
                                (int)Math.Ceiling((targetColor.getB() - this.getB()) / timeDivisionUnit));
        }

        public RGBColor add(RGBColor color)
        {
            return new RGBColor(this.getR() + color.getR(), this.getG() + color.getG(), this.getB() + color.getB());
        }
    }
}
