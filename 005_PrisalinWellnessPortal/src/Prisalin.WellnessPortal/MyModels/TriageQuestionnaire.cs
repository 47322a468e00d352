using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// Triage Questionnaire Model
    /// </Detail>
    public class TriageQuestionnaire : BindableObject
    {
        /// <Detail>
        /// Private field for Answer
        /// </Detail>
        private TriageOption _Answer;
        /// <Detail>
        /// Private field for AnswerColor
        /// </Detail>
        private Color _AnswerColor = Color.LightGray;
        /// <Detail>
        /// Qustion Option
        /// </Detail>
        private List<TriageOption> _QuestionOptions = new List<TriageOption>();
        /// <Detail>
        /// Answer property
        /// </Detail>
        [Required]
        public TriageOption Answer
        {
            get
            {
                return _Answer;
            }
            set
            {
                // The colour turns green only for a non-null answer. Clearing the answer to null
                // leaves the last colour in place, not grey.
                _Answer = value;
                if (value != null)
                {
                    // The colour is set before Answer is notified, so bindings see both changes
                    // together.
                    AnswerColor = Color.FromHex("#8ac53e");
                }
                OnPropertyChanged("Answer");
            }
        }
        /// <Detail>
        /// Answer option Color property
        /// </Detail>
        public Color AnswerColor
        {
            get
            {
                return _AnswerColor;
            }
            set
            {
                // Notifies on every assignment, including when the same colour is set again.
                _AnswerColor = value;
                OnPropertyChanged("AnswerColor");
            }
        }
        /// <Detail>
        /// Private field for Question
        /// </Detail>
        private string _Question;
        /// <Detail>
        /// Constructor
        /// </Detail>
        public TriageQuestionnaire()
        {
            // A new Guid per instance, so questions with equal QID and text remain distinct
            // objects.
            ID = Guid.NewGuid();
            // Setting the colour through the property also raises AnswerColor for any early
            // binding. The field itself already starts LightGray.
            AnswerColor = Color.LightGray;
        }
        /// <Detail>
        /// ID property
        /// </Detail>
        public Guid ID { get; set; }
        /// <Detail>
        /// QID property
        /// </Detail>
        public string QID { get; set; }
        /// <Detail>
        /// QuestionOptions property
        /// </Detail>
        public List<TriageOption> QuestionOptions { get => _QuestionOptions; set { _QuestionOptions = value; OnPropertyChanged("QuestionOptions"); } }
        /// <Detail>
        /// Private field for QuestionOptionList
        /// </Detail>
        private List<string> _QuestionOptionList = new List<string>();
        /// <Detail>
        /// QuestionOptionList property
        /// </Detail>
        public List<string> QuestionOptionList { get => _QuestionOptionList; set { _QuestionOptionList = value; OnPropertyChanged("QuestionOptionList"); } }
        /// <Detail>
        /// Question property
        /// </Detail>
        public string Question { get => _Question; set { _Question = value; OnPropertyChanged("Question"); } }
    }
    /// <Detail>
    /// QuestionnaireResult class
    /// </Detail>
    public class QuestionnaireResult
    {
        /// <Detail>
        /// WhereToNow property
        /// </Detail>
        [JsonProperty("where_to_now")]
        public WhereToNow WhereToNow { get; set; }
    }
    /// <summary>
    /// WhereToNow class
    /// </summary>
    public class WhereToNow
    {
        /// <summary>
        /// TriageScore property
        /// </summary>
        [JsonProperty("triage_score")]
        public string TriageScore { get; set; }
    }
}
