/*
 * Holds the steering magnitudes a computer side uses for each action, and builds them from an
 * integer level. SkillFactory.getSkill picks a row from a fixed table for levels 1 to 15, or a
 * linear formula for any other level, and passes it to the Skill constructor. The constructor
 * stores about half of the values as passed and derives the rest from the two maxima. As a side
 * effect, getSkill writes the level into the shared static GuiScript.levelText, which
 * GuiScript.OnGUI shows as "level: ". Skill is immutable after construction, and its getters only
 * return stored fields.
 */
namespace Assets.Scripts.Global
{
	using StickVector = Assets.Scripts.Steering.StickVector;

	public class Skill
	{
	   /// <summary>
	   /// Upper bound for stick shift. It also seeds shootShift, defendShift and waitForPassShift.
	   /// </summary>
	   private readonly double maxStickShift;
	   private readonly double maxStickRotate;
	   /// <summary>
	   /// These values are never passed in. The constructor computes each one from maxStickShift or
	   /// maxStickRotate, so raising a maximum scales them all together.
	   /// </summary>
	   private readonly double shootShift, shootRotate, defendShift, defendRotate, revertDefendRotate, followBallRotate, revertFollowBallRotate, supportDefendRotate, passBackwardsRotate, passForwardRotate, waitForPassShift, waitForPassRotate;

	   /// <summary>
	   /// These values come straight from constructor arguments, in the order the constructor lists
	   /// them.
	   /// </summary>
	   private readonly double sidePassShift, sidePassRotate, followBallShift, supportDefendShift, clampBallShift, clampBallRotate, passBackwardsShift, passForwardShift, sideGetBallShift, sideGetBallRotate, stopBallShift, stopBallRotate, shootOffset, sidePassOffset, defendOffset;

	   /// <summary>
	   /// The argument order is positional and must match every getSkill call. For example, the
	   /// eleventh argument is sideGetBallShift and the fifteenth is shootOffset.
	   /// </summary>
	   public Skill(double maxStickShift, double maxStickRotate, double sidePassShift, double sidePassRotate, double followBallShift, double supportDefendShift, double clampBallShift, double clampBallRotate, double passBackwardsShift, double passForwardShift, double sideGetBallShift, double sideGetBallRotate, double stopBallShift, double stopBallRotate, double shootOffset, double sidePassOffset, double defendOffset)
	   {
	      this.maxStickShift = maxStickShift;
	      this.maxStickRotate = maxStickRotate;
	      this.shootShift = maxStickShift;
	      this.shootRotate = maxStickRotate;
	      this.defendShift = maxStickShift;
	      // The fractions of maxStickRotate are fixed: defend, followBall and supportDefend get a
	      // quarter, and the revert rotations get a half. With maxStickRotate 123 (level 15),
	      // defendRotate is 30.75 and revertDefendRotate is 61.5.
	      this.defendRotate = maxStickRotate / 4;
	      this.revertDefendRotate = maxStickRotate / 2;
	      this.followBallRotate = maxStickRotate / 4;
	      this.revertFollowBallRotate = maxStickRotate / 2;
	      this.supportDefendRotate = maxStickRotate / 4;
	      this.passBackwardsRotate = maxStickRotate;
	      // A third of the maximum: with maxStickRotate 60 (level 6), passForwardRotate is 20.
	      this.passForwardRotate = maxStickRotate / 3;
	      // Half of the maximum: with maxStickShift 113, waitForPassShift is 56.5.
	      this.waitForPassShift = maxStickShift / 2;
	      this.waitForPassRotate = maxStickRotate;
	      this.sidePassShift = sidePassShift;
	      this.sidePassRotate = sidePassRotate;
	      this.followBallShift = followBallShift;
	      this.supportDefendShift = supportDefendShift;
	      this.clampBallShift = clampBallShift;
	      this.clampBallRotate = clampBallRotate;
	      this.passBackwardsShift = passBackwardsShift;
	      this.passForwardShift = passForwardShift;
	      this.sideGetBallShift = sideGetBallShift;
	      this.sideGetBallRotate = sideGetBallRotate;
	      this.stopBallShift = stopBallShift;
	      this.stopBallRotate = stopBallRotate;
	      this.shootOffset = shootOffset;
	      this.sidePassOffset = sidePassOffset;
	      this.defendOffset = defendOffset;
	   }

	   public double getMaxStickShift()
	   {
	      return this.maxStickShift;
	   }

	   public double getMaxStickRotate()
	   {
	      return this.maxStickRotate;
	   }

	   public double getShootShift()
	   {
	      return this.shootShift;
	   }

	   public double getShootRotate()
	   {
	      return this.shootRotate;
	   }

	   public double getSidePassShift()
	   {
	      return this.sidePassShift;
	   }

	   public double getSidePassRotate()
	   {
	      return this.sidePassRotate;
	   }

	   public double getDefendShift()
	   {
	      return this.defendShift;
	   }

	   public double getDefendRotate()
	   {
	      return this.defendRotate;
	   }

	   public double getRevertDefendRotate()
	   {
	      return this.revertDefendRotate;
	   }

	   public double getFollowBallShift()
	   {
	      return this.followBallShift;
	   }

	   public double getFollowBallRotate()
	   {
	      return this.followBallRotate;
	   }

	   public double getRevertFollowBallRotate()
	   {
	      return this.revertFollowBallRotate;
	   }

	   public double getSupportDefendShift()
	   {
	      return this.supportDefendShift;
	   }

	   public double getSupportDefendRotate()
	   {
	      return this.supportDefendRotate;
	   }

	   public double getClampBallShift()
	   {
	      return this.clampBallShift;
	   }

	   public double getClampBallRotate()
	   {
	      return this.clampBallRotate;
	   }

	   public double getPassBackwardsShift()
	   {
	      return this.passBackwardsShift;
	   }

	   public double getPassBackwardsRotate()
	   {
	      return this.passBackwardsRotate;
	   }

	   public double getPassForwardShift()
	   {
	      return this.passForwardShift;
	   }

	   public double getPassForwardRotate()
	   {
	      return this.passForwardRotate;
	   }

	   public double getSideGetBallShift()
	   {
	      return this.sideGetBallShift;
	   }

	   public double getSideGetBallRotate()
	   {
	      return this.sideGetBallRotate;
	   }

	   public double getStopBallShift()
	   {
	      return this.stopBallShift;
	   }

	   public double getStopBallRotate()
	   {
	      return this.stopBallRotate;
	   }

	   public double getWaitForPassShift()
	   {
	      return this.waitForPassShift;
	   }

	   public double getWaitForPassRotate()
	   {
	      return this.waitForPassRotate;
	   }

	   public double getShootOffset()
	   {
	      return shootOffset;
	   }

	   public double getSidePassOffset()
	   {
	      return sidePassOffset;
	   }

	   public double getDefendOffset()
	   {
	      return defendOffset;
	   }
	}


	public class SkillFactory
	{

	   private SkillFactory()
	   {
	   }

	   /// <summary>
	   /// Returns a new Skill for each call. The exact levels 1 to 15 use hand-tuned rows, in which
	   /// the maxima grow by 7 per level from level 6 upward, and every other value of type falls
	   /// through to the formula.
	   /// </summary>
	   public static Skill getSkill(int type)
	   {
	      // Publishes the level text for the HUD before building, so the label updates even when
	      // the formula branch is taken.
	      GuiScript.levelText = "" + type;
	      if (type == 15)
	      {
		 return new Skill(113, 123, 38, 19, 27, 31, 37, 38, 38, 19, 43, 24, 43, 33, 3, -1, 0);
	      }
	      else if (type == 14)
	      {
		 return new Skill(106, 116, 36, 18, 24, 28, 35, 31, 40, 20, 40, 22, 40, 31, 3, -1, 0);
	      }
	      else if (type == 13)
	      {
		 return new Skill(99, 109, 34, 17, 23, 26, 35, 29, 40, 20, 40, 25, 40, 29, 3.5, -1, 0);
	      }
	      else if (type == 12)
	      {
		 return new Skill(92, 102, 32, 16, 22, 25, 35, 27, 40, 20, 40, 25, 40, 27, 3, -1, 0);
	      }
	      else if (type == 11)
	      {
		 return new Skill(85, 95, 30, 15, 20, 22, 35, 25, 40, 20, 40, 25, 40, 25, 3.5, -1, 0);
	      }
	      else if (type == 10)
	      {
		 return new Skill(78, 88, 28, 14, 18, 19, 35, 25, 40, 20, 40, 25, 40, 25, 3, -1, 0);
	      }
	      else if (type == 9)
	      {
		 return new Skill(71, 81, 26, 13, 15, 15, 35, 25, 40, 20, 40, 25, 40, 25, 3, -1, 0);
	      }
	      else if (type == 8)
	      {
		 return new Skill(64, 74, 24, 12, 12, 12, 35, 25, 40, 20, 40, 25, 40, 25, 3, -1, 0);
	      }
	      else if (type == 7)
	      {
		 return new Skill(57, 67, 22, 11, 11, 11, 35, 25, 40, 20, 40, 25, 40, 25, 3, -1, 0);
	      }
	      else if (type == 6)
	      {
		 return new Skill(50, 60, 20, 10, 10, 10, 35, 25, 40, 20, 40, 25, 40, 25, 3, -1, 0);
	      }
	      else if (type == 5)
	      {
		 return new Skill(44, 52, 19, 9, 9, 9, 35, 25, 40, 20, 40, 25, 40, 25, 3, -1, 0);
	      }
	      else if (type == 4)
	      {
		 return new Skill(38, 45, 17, 9, 8, 8, 35, 25, 40, 20, 40, 25, 40, 25, 3, -1, 0);
	      }
	      else if (type == 3)
	      {
		 return new Skill(30, 38, 14, 8, 7, 8, 35, 25, 40, 20, 40, 25, 40, 25, 2, -1, 0);
	      }
	      else if (type == 2)
	      {
		 return new Skill(20, 25, 12, 7, 5, 5, 35, 25, 40, 20, 40, 25, 40, 25, 4, -1, 0);
	      }
	      else if (type == 1)
	      {
		 return new Skill(15, 20, 12, 7, 4, 4, 35, 25, 40, 20, 40, 25, 40, 25, 2, -1, 0);
	      }
	      // The formula is centred on level 16. For type 16 the coefficient is 0, giving maxima of
	      // 120 and 130. For type 17 it is 1, giving 134 and 144, and sidePassShift grows from 40
	      // to 44.
	      int coefficient = type - 16;
	      // The last three arguments are constant, so shootOffset is always 3 on this path,
	      // sidePassOffset is always -1 and defendOffset is always 0, whatever the level.
	      return new Skill(120 + 14 * coefficient, 130 + 14 * coefficient, 40 + 4 * coefficient, 20 + 2 * coefficient, 30 + 4 * coefficient, 35 + 5 * coefficient, 40 + 5 * coefficient, 35 + 4 * coefficient, 40 + 4 * coefficient, 20 + 2 * coefficient, 45 + 5 * coefficient, 25 + 3 * coefficient, 45 + 5 * coefficient, 35 + 4 * coefficient, 3, -1, 0);
	   }
	}

}
