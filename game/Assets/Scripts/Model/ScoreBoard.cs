/*
 * Drives a scoreboard with two display paths. Goal counts and the goal banner go out as strings
 * through static GuiScript fields. Challenge score, tries and the match clock use pre-built
 * TextMember objects, one for each possible value. Each slot keeps the index of the value it
 * currently shows, and an update hides that object, shows the one for the new value and stores the
 * new index. The constructor builds every TextMember up front through fillNumbers, so the update
 * methods only toggle visibility.
 */
using System;
using Assets.Scripts.Global;
using Assets.Scripts.Text;
using Assets.Scripts.Utils;
using UnityEngine;

namespace Assets.Scripts.Model
{
    public class ScoreBoard
    {
        private readonly double boardY;
        private readonly double boardZ;
        private const int MAX = 10;
        private const string type = "score";

        /// <summary>
        /// One label for each value from 0 to MAX, so the left and right slots accept indexes 0 to
        /// 10; a larger value throws IndexOutOfRangeException.
        /// </summary>
        private readonly TextMember[] listNumbersLeft = new TextMember[MAX + 1];
        private readonly TextMember[] listNumbersRight = new TextMember[MAX + 1];
        /// <summary>
        /// The minutes slot holds 0 to 9 and the seconds slot 0 to 59, which matches what
        /// updateTime produces below ten minutes.
        /// </summary>
        private readonly TextMember[] listNumbersMinutes = new TextMember[10];
        private readonly TextMember[] listNumbersSeconds = new TextMember[60];

        private readonly double xPosLeft;
        private readonly double xPosRight;
        private readonly TextMember textGoal;
        private readonly TextMember textColon;
        private readonly TextMember textMinus;
        private readonly RGBColor color;
        private readonly bool bTop;

        /// <summary>
        /// Indexes of the labels currently shown in each slot; all start at 0, so the first update
        /// of a slot hides its label 0.
        /// </summary>
        private int actualLeft;
        private int actualRight;
        private int actualMinutes;
        private int actualSeconds;

        public ScoreBoard(bool bTop)
        {
            this.bTop = bTop;
            this.actualLeft = 0;
            this.actualRight = 0;
            this.actualMinutes = 0;
            this.actualSeconds = 0;
            this.textColon = new TextMember(":", new Vector3D(4, boardY, boardZ), bTop);
            this.textMinus = new TextMember("-", new Vector3D(xPosLeft, boardY, boardZ), bTop);
            fillNumbers(type);
        }

        /// <summary>
        /// Leaves the TextMember slots alone; it sets the GUI score strings and raises the GOAL
        /// banner until backToPlay clears it.
        /// </summary>
        public void update(int leftGoals, int rightGoals)
        {
            GuiScript.playerScoreText = leftGoals + string.Empty;
            GuiScript.computerScoreText = rightGoals + string.Empty;
            GuiScript.eventText = "GOAL";
        }

        public void updateChallenge(int score, int tries)
        {
            if (score < 0)
            {
                textMinus.show();
            }
            else
            {
                textMinus.hide();
            }
            // Hide comes before show, so an unchanged value (old index equal to new) ends up
            // visible. Example: score -3 with tries 5 shows the minus sign, label 3 on the left
            // and label 5 on the right. Score must lie in -10 to 10 and tries in 0 to 10.
            listNumbersLeft[actualLeft].hide();
            listNumbersLeft[Math.Abs(score)].show();
            listNumbersRight[actualRight].hide();
            listNumbersRight[tries].show();
            actualLeft = Math.Abs(score);
            actualRight = tries;
        }

        public void updateTime(int frames)
        {
            textColon.show();
            // Integer division turns frames into whole seconds. Example: at 50 frames per second,
            // 7525 frames give 150 seconds, which is minutes 2 and seconds 30. From ten minutes
            // on, the minutes index runs past the end of its array and throws.
            int seconds = frames / Params.FIXED_FRAMERATE;
            int minutes = seconds / 60;
            seconds = seconds % 60;
            this.listNumbersMinutes[actualMinutes].hide();
            this.listNumbersMinutes[minutes].show();
            this.listNumbersSeconds[actualSeconds].hide();
            this.listNumbersSeconds[seconds].show();
            actualMinutes = minutes;
            actualSeconds = seconds;
        }

        public void backToPlay()
        {
            GuiScript.eventText = string.Empty;
        }

        private void fillNumbers(string type)
        {
            Vector3D vector;

            vector = new Vector3D(xPosLeft, boardY, boardZ);
            for (int numberCounter = 0; numberCounter < listNumbersLeft.Length; numberCounter++)
            {
                listNumbersLeft[numberCounter] = new TextMember(numberCounter + string.Empty, vector, bTop);
            }

            vector = new Vector3D(xPosRight, boardY, boardZ);
            for (int numberCounter = 0; numberCounter < listNumbersRight.Length; numberCounter++)
            {
                listNumbersRight[numberCounter] = new TextMember(numberCounter + string.Empty, vector, bTop);
            }

            vector = new Vector3D(10, boardY, boardZ);
            for (int numberCounter = 0; numberCounter < listNumbersMinutes.Length; numberCounter++)
            {
                listNumbersMinutes[numberCounter] = new TextMember(numberCounter + string.Empty, vector, bTop);
            }

            // Seconds labels are zero-padded, so 5 shows as "05", while minute labels show a
            // single digit.
            vector = new Vector3D(-2, boardY, boardZ);
            for (int numberCounter = 0; numberCounter < listNumbersSeconds.Length; numberCounter++)
            {
                string strNum;
                if (numberCounter < 10)
                {
                    strNum = "0" + numberCounter;
                }
                else
                {
                    strNum = numberCounter + string.Empty;
                }
                listNumbersSeconds[numberCounter] = new TextMember(strNum, vector, bTop);
            }
        }
    }
}
