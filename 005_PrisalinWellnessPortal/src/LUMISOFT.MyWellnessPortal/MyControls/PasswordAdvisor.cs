using System;
using System.Linq;

namespace LUMISOFT.MyWellnessPortal.MyControls
{
    public class PasswordAdvisor
    {
        public static PasswordScore CheckStrength(string password)
        {
            int score = 0;
            string onlyLetterAndDigits;
            if (password.Length < 1)
            { 
                return PasswordScore.Blank;
            }
            if (password.Length < 4)
            { 
                return PasswordScore.VeryWeak;
            } 
            onlyLetterAndDigits = new string(password.Where(c => Char.IsLetterOrDigit(c) || Char.IsWhiteSpace(c)).ToArray());
            if (password != onlyLetterAndDigits) { score++; }
            onlyLetterAndDigits = new string(password.Where(c => Char.IsNumber(c)).ToArray());
            if (onlyLetterAndDigits.Any()) { score++; }
            onlyLetterAndDigits = new string(password.Where(c => Char.IsUpper(c)).ToArray());
            if (onlyLetterAndDigits.Any()) { score++; }
            if (password.Length >= 8) { score++; }

            return (PasswordScore)score;
        }

    }
}
