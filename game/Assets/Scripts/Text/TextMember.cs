/*
 * Holds a text expression together with its position, kerning and top flag, and gives each
 * instance a generated name. Only the expression is exposed; parseExpression, hide and show have
 * empty bodies.
 */
using System;

using Assets.Scripts.Global;

namespace Assets.Scripts.Text
{
    public class TextMember
    {
        private static readonly double SPACE_SHIFT = 2;
        private static readonly string PREFIX = "text";
        private readonly String strName;
        private readonly string expression;
        private readonly string type;
        private readonly int kerning;
        private readonly Vector3D position;
        private readonly Boolean bTop;

        public TextMember(string expression, Vector3D position, bool bTop)
            : this(expression, position, 0, bTop) { }

        private static int id;

        public TextMember(string expression, Vector3D position, int kerning, bool bTop)
        {
            this.expression = expression;
            this.type = type;
            this.kerning = kerning;
            this.position = position;
            this.bTop = bTop;
            // The static counter is shared by all instances, so each new member gets the next
            // number after "text_".
            strName = PREFIX + "_" + id++;
        }

        public string Expression
        {
            get
            {
                return expression;
            }
        }

        public void parseExpression()
        {
        }

        public void hide()
        {

        }

        public void show()
        {

        }

    }
}
