/*
 * Formats digits as they are typed into the pattern (ddd) ddd-dddd. Non-digits are rejected by
 * returning (char)0, which leaves text and pos untouched. For a digit, the loop runs i from 0 to
 * the current text length, and only the case whose number equals that length appends anything.
 * Every visited case sets pos, so the last one, where i equals the length, decides the caret. Each
 * accepted digit is returned.
 */
using System;
using UnityEngine;
using System.Text.RegularExpressions; // Required for Regex expression validation

namespace TMPro
{
    [Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        // Custom text input validation function. LineType already enforced.
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");

            if (ch < '0' || ch > '9') return (char)0;

            int length = text.Length;
            // Trace from empty: 5 gives "(5" with pos 2, then "(55" pos 3, "(555) " pos 6, "(555)
            // 5" pos 7, "(555) 55" pos 8 and "(555) 555-" pos 10, and four more digits reach
            // "(555) 555-5555" with pos 14.
            for (int i = 0; i < length + 1; i += 1)
            {
                switch (i)
                {
                    case 0:
                        if (i == length) { text = "(" + ch; }
                        pos = 2;
                        break;
                    case 1:
                        if (i == length) { text += ch; }
                        pos = 2;
                        break;
                    case 2:
                        if (i == length) { text += ch; }
                        pos = 3;
                        break;
                    case 3:
                        if (i == length) { text += ch + ") "; }
                        pos = 6;
                        break;
                    // Cases 1, 4, 5 and 9 cover lengths the typed path skips; for "(555" this case
                    // adds ") " before the digit.
                    case 4:
                        if (i == length) { text += ") " + ch; }
                        pos = 7;
                        break;
                    case 5:
                        if (i == length) { text += " " + ch; }
                        pos = 7;
                        break;
                    case 6:
                        if (i == length) { text += ch; }
                        pos = 7;
                        break;
                    case 7:
                        if (i == length) { text += ch; }
                        pos = 8;
                        break;
                    case 8:
                        if (i == length) { text += ch + "-"; }
                        pos = 10;
                        break;
                    case 9:
                        if (i == length) { text += "-" + ch; }
                        pos = 11;
                        break;
                    case 10:
                        if (i == length) { text += ch; }
                        pos = 11;
                        break;
                    case 11:
                        if (i == length) { text += ch; }
                        pos = 12;
                        break;
                    case 12:
                        if (i == length) { text += ch; }
                        pos = 13;
                        break;
                    case 13:
                        if (i == length) { text += ch; }
                        pos = 14;
                        break;
                }
            }

            // With 14 or more characters no case matches the length, so text is unchanged, pos
            // ends at 14 from case 13, and the digit is still returned.
            return ch;
        }
    }
}
