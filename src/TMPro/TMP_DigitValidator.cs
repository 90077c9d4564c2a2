/*
 * Input validator for TMP fields that accepts only the characters 0 to 9.
 */
#pragma warning disable 0169 // Disabled warning due to _SerializeField attribute being added in 5.2

using System;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Text.RegularExpressions; // Required for Regex expression validation

namespace TMPro
{
    /// <summary>
    /// Example of a custom TMP_InputValidator.
    /// </summary>
    [Serializable]
    public class TMP_DigitValidator : TMP_InputValidator
    {
        // Custom text input validation function. LineType already enforced.
        public override char Validate(ref string text, ref int pos, char ch)
        {
            // An accepted digit is appended to the end of text and pos advances by one; any other
            // character returns (char)0 and changes nothing.
            if (ch >= '0' && ch <= '9')
            {
                text += ch;
                pos += 1;
                return ch;
            }

            // Invalid character
            return (char)0;
        }
    }
}
