/*
 * Scores password strength as the user types into an attached Entry and publishes the result into
 * shared static view-model state. When the Entry's text changes, the handler reads the password
 * from the VMPracticeUserStatic credentials model. Validate turns it into a score from 0 to 6
 * while setting per-rule Red/Green indicators, and a switch maps that score to a strength label,
 * nine bar colors and the CanChangePassword flag. Because every result is written to static
 * members, all instances of the behavior share one set of indicators. Attaching subscribes to
 * TextChanged and detaching unsubscribes.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using static LUMISOFT.MyWellnessPortal.MyWellness;
using Xamarin.Forms;

namespace LUMISOFT.MyWellnessPortal
{
    public class StringTextBoxBehavior : Behavior<Entry>
    {
        /// <summary>
        /// IsValid is a read-only bindable property: the public field exposes only the
        /// BindableProperty, while the key stays private so writes can go only through the private
        /// setter.
        /// </summary>
        private static readonly BindablePropertyKey IsValidPropertyKey =
      BindableProperty.CreateReadOnly("IsValid", typeof(bool), typeof(StringTextBoxBehavior), false);

        public static readonly BindableProperty IsValidProperty
                                    = IsValidPropertyKey.BindableProperty;

        /// <summary>
        /// Reads and writes go through the bindable-property store rather than a backing field, so
        /// bindings to IsValidProperty see changes; the default is false.
        /// </summary>
        public bool IsValid
        {
            get { return (bool)GetValue(IsValidProperty); }
            private set { SetValue(IsValidPropertyKey, value); }
        }

        /// <summary>
        /// Returns a score from 0 to 6: 1 for any non-empty password, plus 1 each for a special
        /// character, a digit, an uppercase letter and a length of at least 8, then plus 1 if
        /// Password equals ConfirmPassword or minus 1 if not. The match check reads the shared
        /// model, not the password argument. There is no await, so it completes synchronously.
        /// </summary>
        private async Task<int> Validate(string password)
        {
            // An empty or null password turns every indicator Red and scores 0 without checking
            // the confirmation.
            if (String.IsNullOrEmpty(password))
            {
                VMPracticeUserStatic.BothPasswordMatch = "Red";
                VMPracticeUserStatic.ContainsNumber = "Red";
                VMPracticeUserStatic.ContainsSpecialCharacter = "Red";
                VMPracticeUserStatic.ContainsUpperCase = "Red";
                VMPracticeUserStatic.ContainsEightDigits = "Red";

                return 0;
            }
            var score = 0;
            // Keeps letters, digits and whitespace; if anything was removed, the password differs
            // from this copy, which is how a special character is detected, so "ab c" has none but
            // "ab-c" has one.
            var withoutSpecialCharacters = new string(password.Where(c => char.IsLetterOrDigit(c) || char.IsWhiteSpace(c)).ToArray());
            // char.IsNumber also accepts non-ASCII numeric characters such as superscripts, not
            // only 0 to 9.
            var numbers = new string(password.Where(c => char.IsNumber(c)).ToArray());
            var upcase = new string(password.Where(c => char.IsUpper(c)).ToArray());

            if (password.Length < 1)    //Bad
            {
                return score;
            }
            else if (password.Length < 4)           //Weak
            {
                score = 1;
            }
            // From here the base score is 1 for every non-empty password, whatever its length.
            score = 1;

            if (password != withoutSpecialCharacters)    //SpecialCharacter
            {
                score++;
                VMPracticeUserStatic.ContainsSpecialCharacter = "Green";
            }
            else
            {
                VMPracticeUserStatic.ContainsSpecialCharacter = "Red";
            }

            if (numbers.Any()) //NumbersCount
            {
                score++;
                VMPracticeUserStatic.ContainsNumber = "Green";
            }
            else
            {
                VMPracticeUserStatic.ContainsNumber = "Red";
            }

            if (upcase.Any()) //UpCaseCount
            {
                score++;
                VMPracticeUserStatic.ContainsUpperCase = "Green";
            }
            else
            {
                VMPracticeUserStatic.ContainsUpperCase = "Red";
            }
            // Length counts UTF-16 chars, so the threshold is eight code units.
            if (password.Length >= 8)    //Length
            {
                score++;
                VMPracticeUserStatic.ContainsEightDigits = "Green";
            }
            else
            {
                VMPracticeUserStatic.ContainsEightDigits = "Red";
            }
            // A mismatch subtracts one, so a password meeting every rule but differing from its
            // confirmation scores 1 + 4 - 1 = 4. At the low end, "abc" with an empty confirmation
            // gives 1 - 1 = 0, and a matched "Passw0rd!" gives 6.
            if (VMPracticeUserStatic.registerCredentialsApiModel.Password.Equals(VMPracticeUserStatic.registerCredentialsApiModel.ConfirmPassword))
            {
                score++;
                VMPracticeUserStatic.BothPasswordMatch = "Green";
            }
            else
            {
                score--;
                VMPracticeUserStatic.BothPasswordMatch = "Red";
            }
            return score;
        }

        /// <summary>
        /// Subscribes to the Entry's TextChanged so each edit rescores the password;
        /// OnDetachingFrom must remove this same handler.
        /// </summary>
        protected override void OnAttachedTo(Entry bindable)
        {
            bindable.TextChanged += Bindable_TextChanged;
        }

        /// <summary>
        /// This is an async void event handler. The try/catch keeps any exception from leaving it,
        /// and a caught exception is ignored, leaving whatever state was already written.
        /// </summary>
        private async void Bindable_TextChanged(object sender, EventArgs e)
        {
            try
            {

                // Cleared first so the flag stays false unless the score-6 branch below sets it.
                VMPracticeUserStatic.CanChangePassword = false;
                // The score comes from the shared model's Password, not from the Entry's text; a
                // null Password leaves all indicators as they were.
                if (VMPracticeUserStatic.registerCredentialsApiModel.Password == null)
                {
                    return;
                }
                var passwordScore = await Validate(VMPracticeUserStatic.registerCredentialsApiModel.Password);
                // Each score lights a prefix of the nine bars PasswordStrengthColor0 to 8 and
                // leaves the rest grey: 0 lights none, 1 lights one, 2 three, 3 four, 4 five, and
                // 5 and 6 all nine, each case with its own color.
                switch (passwordScore)
                {
                    // Score 0 also covers an empty password, whose indicators Validate has already
                    // turned Red.
                    case 0:
                        {
                            VMPracticeUserStatic.PasswordStrength = "Bad";
                            VMPracticeUserStatic.PasswordStrengthColor0 = "#C0C0C0";
                            VMPracticeUserStatic.PasswordStrengthColor1 = "#C0C0C0";
                            VMPracticeUserStatic.PasswordStrengthColor2 = "#C0C0C0";
                            VMPracticeUserStatic.PasswordStrengthColor3 = "#C0C0C0";
                            VMPracticeUserStatic.PasswordStrengthColor4 = "#C0C0C0";
                            VMPracticeUserStatic.PasswordStrengthColor5 = "#C0C0C0";
                            VMPracticeUserStatic.PasswordStrengthColor6 = "#C0C0C0";
                            VMPracticeUserStatic.PasswordStrengthColor7 = "#C0C0C0";
                            VMPracticeUserStatic.PasswordStrengthColor8 = "#C0C0C0";
                            VMPracticeUserStatic.CanChangePassword = false;
                            break;
                        }
                    case 1:
                        {
                            VMPracticeUserStatic.PasswordStrength = "Weak";
                            VMPracticeUserStatic.PasswordStrengthColor0 = "#EA1111";
                            VMPracticeUserStatic.PasswordStrengthColor1 = "#C0C0C0";
                            VMPracticeUserStatic.PasswordStrengthColor2 = "#C0C0C0";
                            VMPracticeUserStatic.PasswordStrengthColor3 = "#C0C0C0";
                            VMPracticeUserStatic.PasswordStrengthColor4 = "#C0C0C0";
                            VMPracticeUserStatic.PasswordStrengthColor5 = "#C0C0C0";
                            VMPracticeUserStatic.PasswordStrengthColor6 = "#C0C0C0";
                            VMPracticeUserStatic.PasswordStrengthColor7 = "#C0C0C0";
                            VMPracticeUserStatic.PasswordStrengthColor8 = "#C0C0C0";
                            VMPracticeUserStatic.CanChangePassword = false;

                            break;
                        }
                    case 2:
                        {
                            VMPracticeUserStatic.PasswordStrength = "Medium";
                            VMPracticeUserStatic.PasswordStrengthColor0 = "#e55e09";
                            VMPracticeUserStatic.PasswordStrengthColor1 = "#e55e09";
                            VMPracticeUserStatic.PasswordStrengthColor2 = "#e55e09";
                            VMPracticeUserStatic.PasswordStrengthColor3 = "#C0C0C0";
                            VMPracticeUserStatic.PasswordStrengthColor4 = "#C0C0C0";
                            VMPracticeUserStatic.PasswordStrengthColor5 = "#C0C0C0";
                            VMPracticeUserStatic.PasswordStrengthColor6 = "#C0C0C0";
                            VMPracticeUserStatic.PasswordStrengthColor7 = "#C0C0C0";
                            VMPracticeUserStatic.PasswordStrengthColor8 = "#C0C0C0";
                            VMPracticeUserStatic.CanChangePassword = false;
                            break;
                        }
                    case 3:
                        {
                            VMPracticeUserStatic.PasswordStrength = "Good";
                            VMPracticeUserStatic.PasswordStrengthColor0 = "#FFAD00";
                            VMPracticeUserStatic.PasswordStrengthColor1 = "#FFAD00";
                            VMPracticeUserStatic.PasswordStrengthColor2 = "#FFAD00";
                            VMPracticeUserStatic.PasswordStrengthColor3 = "#FFAD00";
                            VMPracticeUserStatic.PasswordStrengthColor4 = "#C0C0C0";
                            VMPracticeUserStatic.PasswordStrengthColor5 = "#C0C0C0";
                            VMPracticeUserStatic.PasswordStrengthColor6 = "#C0C0C0";
                            VMPracticeUserStatic.PasswordStrengthColor7 = "#C0C0C0";
                            VMPracticeUserStatic.PasswordStrengthColor8 = "#C0C0C0";
                            VMPracticeUserStatic.CanChangePassword = false;
                            break;
                        }
                    // Scores 4 and 5 still keep CanChangePassword false; only 6 can enable it.
                    case 4:
                        {
                            VMPracticeUserStatic.PasswordStrength = "v";
                            VMPracticeUserStatic.PasswordStrengthColor0 = "#9BC158";
                            VMPracticeUserStatic.PasswordStrengthColor1 = "#9BC158";
                            VMPracticeUserStatic.PasswordStrengthColor2 = "#9BC158";
                            VMPracticeUserStatic.PasswordStrengthColor3 = "#9BC158";
                            VMPracticeUserStatic.PasswordStrengthColor4 = "#9BC158";
                            VMPracticeUserStatic.PasswordStrengthColor5 = "#C0C0C0";
                            VMPracticeUserStatic.PasswordStrengthColor6 = "#C0C0C0";
                            VMPracticeUserStatic.PasswordStrengthColor7 = "#C0C0C0";
                            VMPracticeUserStatic.PasswordStrengthColor8 = "#C0C0C0";
                            VMPracticeUserStatic.CanChangePassword = false;
                            break;
                        }
                    case 5:
                        {
                            VMPracticeUserStatic.PasswordStrength = "v";
                            VMPracticeUserStatic.PasswordStrengthColor0 = "#0fd80f";
                            VMPracticeUserStatic.PasswordStrengthColor1 = "#0fd80f";
                            VMPracticeUserStatic.PasswordStrengthColor2 = "#0fd80f";
                            VMPracticeUserStatic.PasswordStrengthColor3 = "#0fd80f";
                            VMPracticeUserStatic.PasswordStrengthColor4 = "#0fd80f";
                            VMPracticeUserStatic.PasswordStrengthColor5 = "#0fd80f";
                            VMPracticeUserStatic.PasswordStrengthColor6 = "#0fd80f";
                            VMPracticeUserStatic.PasswordStrengthColor7 = "#0fd80f";
                            VMPracticeUserStatic.PasswordStrengthColor8 = "#0fd80f";
                            VMPracticeUserStatic.CanChangePassword = false;
                            break;
                        }
                    // Score 6 needs every rule plus a matching confirmation. This branch compares
                    // the two fields again before setting CanChangePassword, and it is the only
                    // place the flag becomes true.
                    case 6:
                        {
                            VMPracticeUserStatic.PasswordStrength = "Very Strong";
                            VMPracticeUserStatic.PasswordStrengthColor0 = "#00B400";
                            VMPracticeUserStatic.PasswordStrengthColor1 = "#00B400";
                            VMPracticeUserStatic.PasswordStrengthColor2 = "#00B400";
                            VMPracticeUserStatic.PasswordStrengthColor3 = "#00B400";
                            VMPracticeUserStatic.PasswordStrengthColor4 = "#00B400";
                            VMPracticeUserStatic.PasswordStrengthColor5 = "#00B400";
                            VMPracticeUserStatic.PasswordStrengthColor6 = "#00B400";
                            VMPracticeUserStatic.PasswordStrengthColor7 = "#00B400";
                            VMPracticeUserStatic.PasswordStrengthColor8 = "#00B400";
                            if (!VMPracticeUserStatic.registerCredentialsApiModel.ConfirmPassword.Equals(VMPracticeUserStatic.registerCredentialsApiModel.Password))
                            {
                                VMPracticeUserStatic.CanChangePassword = false;
                                VMPracticeUserStatic.BothPasswordMatch = "Red";
                            }
                            else
                            {
                                VMPracticeUserStatic.BothPasswordMatch = "Green";
                                VMPracticeUserStatic.CanChangePassword = true;
                            }
                            break;
                        }
                }

                // After scoring, the match indicator is set again whenever either field has text,
                // so it reflects the current pair even in cases where the switch did not touch it;
                // with both fields empty, it keeps Validate's Red.
                if (!String.IsNullOrEmpty(VMPracticeUserStatic.registerCredentialsApiModel.Password)
            || !String.IsNullOrEmpty(VMPracticeUserStatic.registerCredentialsApiModel.ConfirmPassword))
                {
                    // ConfirmPassword is the receiver here, so a null confirmation raises an
                    // exception that the catch below swallows, leaving BothPasswordMatch as
                    // Validate set it.
                    if (!VMPracticeUserStatic.registerCredentialsApiModel.ConfirmPassword.Equals(VMPracticeUserStatic.registerCredentialsApiModel.Password))
                    {
                        VMPracticeUserStatic.BothPasswordMatch = "Red";
                    }
                    else
                    {
                        VMPracticeUserStatic.BothPasswordMatch = "Green";
                    }
                }
            }
            catch(Exception ex)
            {

            }
        }
        /// <summary>
        /// Removes the handler added in OnAttachedTo so the Entry stops invoking this behavior once
        /// it is detached.
        /// </summary>
        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.TextChanged -= Bindable_TextChanged;
        }
    }
}
