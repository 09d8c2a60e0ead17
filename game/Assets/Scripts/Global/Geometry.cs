/*
 * Stateless static geometry helpers: straight-line prediction of z, reflection off walls at plus
 * or minus width, rounding-based comparison, intersection of two circles, line side tests and
 * rotation of a point in the XY plane. The private constructor keeps the class from being
 * instantiated.
 */
using System;
using Assets.Scripts.Global;
using Assets.Scripts.Utils;
using System.Collections.Generic;

namespace Assets.Scripts.Global
{
public sealed class Geometry
{
    private Geometry()
    { 
    }

    /// <summary>
    /// Predictions
    /// </summary>
    public static double objectFutureZPosition(Vector3D objectPosition, Vector3D objectVelocity, double futureX)
    {
        double actualXPosition = objectPosition.getX();
        double velocityStepX = objectVelocity.getX();
        // Number of velocity steps needed to reach futureX: x 0, vx 2, futureX 10 gives 5, and
        // with z 0, vz 1 the result is 5. A zero vx yields Infinity or NaN from double division,
        // not an exception.
        double velocityCoefStepZ = (futureX - actualXPosition) / velocityStepX;

        double actualZPosition = objectPosition.getZ();

        double velocityStepZ = objectVelocity.getZ();
        double futureZPosition = (velocityCoefStepZ * velocityStepZ) + actualZPosition;

        return futureZPosition;
    }

    /// <summary>
    /// Klasicky odraz od steny
    /// </summary>
    public static double countRebound(double z, double width)
    {
        double z_2;

        // A single mirror step about the crossed wall: width 10 turns z -13 into -7 and z 12 into
        // 8; a z more than three widths out still ends outside.
        if (z < -width)
        {
            z_2 = (-width) - (z + width);
        }
        else
        {
            if (z > width)
            {
                z_2 = width - (z - width);
            }
            else
            {
                z_2 = z;
            }
        }
        return z_2;
    }

    public static double roundVectorPos(double x, int tenPower)
    {
        // tenPower is a multiplier, not an exponent: 100 keeps two decimals, so 1.23456 becomes
        // 1.23; Math.Round rounds exact halves to even by default.
        return System.Math.Round(x * tenPower) / tenPower;
    }



    public static bool isAlmostTheSame(double x, double y, int precision)
    {
        // Equal after rounding, not within a tolerance: precision 10 matches 1.04 with 0.96, both
        // rounding to 1, but not 1.04 with 1.06, which become 1.0 and 1.1.
        return Geometry.roundVectorPos(x, precision) == Geometry.roundVectorPos(y, precision);
    }

    public static List<Vector2D> twoCirclesIntersections(Vector2D centerA, double radiusA, Vector2D centerB, double radiusB)
    {
        double cA_x = centerA.getX();
        double cA_y = centerA.getY();
        double cB_x = centerB.getX();
        double cB_y = centerB.getY();

        double rA = radiusA;
        double rB = radiusB;

        // u is -(d² - (rA - rB)²)(d² - (rA + rB)²) with d the centre distance; it is positive when
        // the circles cross twice, zero when they touch, and negative otherwise, where Math.Sqrt
        // gives NaN and every coordinate becomes NaN.
        double u = -(((cA_x - cB_x) * (cA_x - cB_x)) + ((cA_y - cB_y) * (cA_y - cB_y)) - ((rA - rB) * (rA - rB))) * (((cA_x - cB_x) * (cA_x - cB_x)) + ((cA_y - cB_y) * (cA_y - cB_y)) - ((rA + rB) * (rA + rB)));

        // Centres (0,0) and (2,0) with both radii 2 give u = 48 and the points (1, 1.732) and (1,
        // -1.732); equal centres make the shared denominator zero.
        double ix_1 = (-(cA_x - cB_x) * (rA * rA - rB * rB - cA_x * cA_x + cB_x * cB_x) + (cA_x + cB_x) * (cA_y - cB_y) * (cA_y - cB_y) + (cA_y - cB_y) * System.Math.Sqrt(u)) / (2 * (cA_x - cB_x) * (cA_x - cB_x) + 2 * (cA_y - cB_y) * (cA_y - cB_y));
        double iy_1 = (-(cA_y - cB_y) * (rA * rA - rB * rB - cA_y * cA_y + cB_y * cB_y) + (cA_y + cB_y) * (cA_x - cB_x) * (cA_x - cB_x) - (cA_x - cB_x) * System.Math.Sqrt(u)) / (2 * (cA_x - cB_x) * (cA_x - cB_x) + 2 * (cA_y - cB_y) * (cA_y - cB_y));

        double ix_2 = (-(cA_x - cB_x) * (rA * rA - rB * rB - cA_x * cA_x + cB_x * cB_x) + (cA_x + cB_x) * (cA_y - cB_y) * (cA_y - cB_y) - (cA_y - cB_y) * System.Math.Sqrt(u)) / (2 * (cA_x - cB_x) * (cA_x - cB_x) + 2 * (cA_y - cB_y) * (cA_y - cB_y));
        double iy_2 = (-(cA_y - cB_y) * (rA * rA - rB * rB - cA_y * cA_y + cB_y * cB_y) + (cA_y + cB_y) * (cA_x - cB_x) * (cA_x - cB_x) + (cA_x - cB_x) * System.Math.Sqrt(u)) / (2 * (cA_x - cB_x) * (cA_x - cB_x) + 2 * (cA_y - cB_y) * (cA_y - cB_y));

        Vector2D p1 = new Vector2D(ix_1, iy_1);
        Vector2D p2 = new Vector2D(ix_2, iy_2);
        List<Vector2D> list = new List<Vector2D>();
        // The list always holds two points in ascending x; on equal or NaN x the comparison is
        // false and p2 goes first, so the example above returns (1, -1.732) first.
        if (p1.getX() < p2.getX())
        {
            list.Add(p1);
            list.Add(p2);
        }
        else
        {
            list.Add(p2);
            list.Add(p1);
        }
        return list;
    }



    public static double signedDistanceToLine(Vector2D point, Vector2D pointA, Vector2D pointB)
    {
        // The line passes through pointA with (a, b) taken from normalVector() of A - B; the
        // line's equation evaluated at point, divided by the length of (a, b), is the signed
        // distance whose sign shows the side.
        Vector2D normalVector = pointA.subtract(pointB);
        Vector2D normalVectorNorm = normalVector.normalVector();
        double a = normalVectorNorm.getX();
        double b = normalVectorNorm.getY();
        double c = (-a * pointA.getX() - b * pointA.getY());
        double d = (a * point.getX() + b * point.getY() + c) / System.Math.Sqrt(a * a + b * b);
        return d;
    }

    public static bool isAtNormalsHalfPlane(Vector2D point, Vector2D pointA, Vector2D pointB)
    {
        Vector2D normalVector = pointA.subtract(pointB);
        double a = normalVector.getX();
        double b = normalVector.getY();
        double c = (-a * pointA.getX() - b * pointA.getY());
        // Here (a, b) is A - B unnormalised, giving the line through pointA perpendicular to AB;
        // with A (0,0) and B (1,0), d = -x, so x 0.5 returns true and x -1 false. Points on the
        // line and on pointB's side return true.
        double d = (a * point.getX() + b * point.getY() + c);
        if (d > 0)
        {
            return false;
        }
        return true;
    }

    public static Vector3D getFuturePositionAfterRotation(Vector3D center, Vector3D bottom, double angle)
    {
        double aX = center.getX();
        double aY = center.getY();
        double aZ = center.getZ();

        double bX = bottom.getX();
        double bY = bottom.getY();


        // transformation to (0, 0)
        double cX = bX - aX;
        double cY = bY - aY;


        // Counter-clockwise rotation by angle in radians about center in the XY plane; Z is copied
        // from center, not bottom. Center (0,0,5), bottom (1,0,z) and angle π/2 give about (0, 1,
        // 5).
        double dX = cX * Math.Cos(angle) - cY * Math.Sin(angle);
        double dY = cX * Math.Sin(angle) + cY * Math.Cos(angle);


        // transformation to (a.X, a.Y)
        return new Vector3D(dX + aX, dY + aY, aZ);
    }

}
}
