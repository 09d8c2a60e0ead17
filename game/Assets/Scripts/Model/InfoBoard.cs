/*
 * Holds the TextMember messages for the info board and shows one at a time. showText writes the
 * chosen expression to GuiScript.infoBoardText, optionally writes an event text to
 * GuiScript.eventText, and remembers it as actualText. The parse methods run parseExpression on a
 * member and always return true. update, called repeatedly, swaps visibility between actualText
 * and shutterText once showTextChallengeShutterPrepareModel has set a shutter text. Events mapped
 * to no text leave the event line unchanged and clear the shutter, which stops the swapping.
 */
using Assets.Scripts.Global;
using Assets.Scripts.Text;
using System;
using UnityEngine;

namespace Assets.Scripts.Model
{
    public class InfoBoard
    {
        /// <summary>
        /// FIXED_FRAMERATE times two; update compares its call counter against this.
        /// </summary>
        public static readonly double SHUTTER_TIME = Params.FIXED_FRAMERATE * 2;
        public static readonly string TYPE = "text";

        public readonly double boardY;
        public readonly double boardZ;
        private readonly TextMember textEmpty;
        private readonly TextMember textStart;
        private readonly TextMember textResetBall;
        private readonly TextMember textPrepareModel;
        private readonly TextMember textOutPrepareModel;
        private readonly TextMember textUnreachablePrepareModel;

        private readonly TextMember textOpponents;
        private readonly TextMember textPlayerWin;
        private readonly TextMember textComputerWin;
        private readonly TextMember textTestModeEnds;

        private readonly TextMember textChallengeTotal;
        private readonly TextMember textChallengeAttempt;
        private readonly TextMember textChallengeScore;


        private  TextMember actualText;
        private TextMember shutterText;

        private bool bShutterOn;
        private int shutterCounter;

        public InfoBoard(TextMember textStart, TextMember textPrepareModel, TextMember textOutPrepareModel, TextMember textUnreachablePrepareModel,
            TextMember textResetBall, TextMember textOpponents, TextMember textPlayerWin, TextMember textComputerWin, TextMember textTestModeEnds,
            TextMember textChallengeTotal, TextMember textChallengeAttempt, TextMember textChallengeScore, bool bTop, double boardY, double boardZ)
        {
            // Placed at the board coordinates and parsed at once, so actualText starts as a parsed
            // member.
            this.textEmpty = new TextMember("", new Vector3D(0, boardY, boardZ), bTop);
            this.textEmpty.parseExpression();
            this.textStart = textStart;
            this.textPrepareModel = textPrepareModel;
            this.textOutPrepareModel = textOutPrepareModel;
		
            this.textUnreachablePrepareModel = textUnreachablePrepareModel;
            this.textResetBall = textResetBall;
            this.textOpponents = textOpponents;
            this.textPlayerWin = textPlayerWin;
            this.textComputerWin = textComputerWin;
            this.textTestModeEnds = textTestModeEnds;
            this.textChallengeTotal = textChallengeTotal;
            this.textChallengeAttempt = textChallengeAttempt;
            this.textChallengeScore = textChallengeScore;

            this.boardY = boardY;
            this.boardZ = boardZ;
            this.actualText = textEmpty;
        }
	
        public void update()
        {
            // No swapping happens until a shutter text exists; it is null at first and again after
            // an event with no mapped text.
            if (shutterText == null || actualText == null)
            {
                return;
            }

            // The counter is compared before it is incremented, so a swap fires when the old value
            // first exceeds SHUTTER_TIME. If SHUTTER_TIME were 4, the sixth call (old value 5)
            // would swap and reset the counter, giving a swap every six calls.
            if ((shutterCounter++) > SHUTTER_TIME)
            {
                shutterCounter = 0;
                // bShutterOn starts false, so the first swap shows actualText and hides the
                // shutter text, and the next swap shows the shutter text.
                if (bShutterOn)
                {
                    this.actualText.hide();
                    this.shutterText.show();
                }
                else
                {
                    this.shutterText.hide();
                    this.actualText.show();
                }
                bShutterOn = !bShutterOn;
            }
        }

        public  bool parseTextStart()
        {
            return parse(this.textStart);
        }
        public  bool parseTextResetBall()
        {
            return parse(this.textResetBall);
        }
        public  bool parseTextPrepareModel()
        {
            return parse(this.textPrepareModel);
        }
        public  bool parseTextOutPrepareModel()
        {
            return parse(this.textOutPrepareModel);
        }
        public  bool parseTextUnreachablePrepareModel()
        {
            return parse(this.textUnreachablePrepareModel);
        }
        public  bool parseTextOpponents()
        {
            return parse(this.textOpponents);
        }
        public  bool parseTextPlayerWin()
        {
            return parse(this.textPlayerWin);
        }
        public  bool parseTextComputerWin()
        {
            return parse(this.textComputerWin);
        }
        public  bool parseTextTestModeEnds()
        {
            return parse(this.textTestModeEnds);
        }
        public bool parseTextChallengeTotal()
        {
            return parse(this.textChallengeTotal);
        }
        public bool parseTextChallengeAttempt()
        {
            return parse(this.textChallengeAttempt);
        }
        public  bool parseTextChallengeScore()
        {
            return parse(this.textChallengeScore);
        }


        private bool  parse(TextMember text)
        {
            text.parseExpression();
            return true;
        }

        public void showTextStart()
        {
            showText(this.textStart, null);
        }
        public void showTextPrepareModel(Ball.Event ballEvent)
        {
            showText(this.textPrepareModel, getAppropriateText(ballEvent));
        }
        public  void showTextResetBall(Ball.Event ballEvent)
        {
            showText(this.textResetBall, getAppropriateText(ballEvent));
        }
        public  void showTextOpponents()
        {
            showText(this.textOpponents, null);
        }
        public  void showTextPlayerWin()
        {
            showText(this.textPlayerWin, null);
        }
        public  void showTextComputerWin()
        {
            showText(this.textComputerWin, null);
        }
        public  void showTextTestModeEnds()
        {
            showText(this.textTestModeEnds, null);
        }
        public void showTextChallengeTotal()
        {
            showText(this.textChallengeTotal, null);
        }
        public void showTextChallengeShutterPrepareModel(Ball.Event ballEvent)
        {
            // After a goal the score text is shown, and after any other event the total text is
            // shown. getAppropriateText returns null for GOAL, so a goal also stops the swapping.
            if (ballEvent.Equals(Ball.Event.GOAL))
            {
                this.showText(this.textChallengeScore, null);
            }
            else
            {
                this.showText(this.textChallengeTotal, null);
            }

            this.shutterText = getAppropriateText(ballEvent);
        }
        public void showTextChallengeAttempt()
        {
            showText(this.textChallengeAttempt, null);
        }
        public void showTextChallengeScore()
        {
            showText(this.textChallengeScore, null);
        }

        /// <summary>
        /// When textEvent is null, GuiScript.eventText keeps its previous message.
        /// </summary>
        private void showText(TextMember text, TextMember textEvent)
        {
            GuiScript.infoBoardText = text.Expression;
            actualText = text;
            if (textEvent != null)
            {
                GuiScript.eventText = textEvent.Expression;
            }
        }
        /// <summary>
        /// GOAL, ERROR, ATTEMPT_TIMEOUT and END map to null, which callers treat as no event text.
        /// </summary>
        private TextMember getAppropriateText(Ball.Event ballEvent)
        {
            switch (ballEvent)
            {
                case Ball.Event.OUT:
                    return textOutPrepareModel;
                case Ball.Event.UNREACHABLE:
                return textUnreachablePrepareModel;
                case Ball.Event.START:
                return textStart;
                default:
                return null;
            }
        }
    }
}
