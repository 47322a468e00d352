/*
 * Rates a password by its length and the kinds of characters it holds, counting one point per rule
 * met. The 0 to 4 point total is cast directly to PasswordScore.
 */
using System;
using System.Linq;

namespace LUMISOFT.MyWellnessPortal.MyControls
{
    public class PasswordAdvisor
    {
        public static PasswordScore CheckStrength(string password)
        {
            int score = 0;
            string matchingCharacters;
            // A null password throws here, since Length is read before any other check.
            if (password.Length < 1)
            { 
                return PasswordScore.Blank;
            }
            // Lengths of 1 to 3 return VeryWeak before any points are counted.
            if (password.Length < 4)
            { 
                return PasswordScore.VeryWeak;
            } 
            // Gives a point when the password holds any character that is not a letter, digit or
            // whitespace.
            matchingCharacters = new string(password.Where(c => Char.IsLetterOrDigit(c) || Char.IsWhiteSpace(c)).ToArray());
            if (password != matchingCharacters) { score++; }
            matchingCharacters = new string(password.Where(c => Char.IsNumber(c)).ToArray());
            if (matchingCharacters.Any()) { score++; }
            matchingCharacters = new string(password.Where(c => Char.IsUpper(c)).ToArray());
            if (matchingCharacters.Any()) { score++; }
            if (password.Length >= 8) { score++; }

            // The point count becomes the enum's underlying value; for example, "abc1Defg" gets a
            // point for the digit, one for the uppercase letter and one for its length, giving 3.
            return (PasswordScore)score;
        }

    }
}
