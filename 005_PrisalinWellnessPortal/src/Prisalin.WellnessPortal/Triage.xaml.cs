/*
 * Runs a seven-question triage form: it builds the questions, shows them, and when the user
 * submits, sends the answers with the stored symptom-check data to a remote service, then opens a
 * gauge page with the returned score. The constructor fills the collection that the page binds to.
 * The click handler reads each answer into the shared patient symptom-check object, rewrites its
 * dx query string with the answers, and copies fields into the shared where-to-go request object
 * before posting it as JSON. Unanswered questions make the handler throw, and its catch block
 * lists them for the user.
 */
using LUMISOFT.MyWellnessPortal;
using Prisalin.WellnessPortal.MyControls.Visual;
using Newtonsoft.Json;
using Plugin.Hud;
using Plugin.Hud.Abstractions;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prisalin.WellnessPortal.MyModels;

namespace Prisalin.WellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Triage
    {
        /// <summary>The where-to-go service of the symptom checker.</summary>
        public static string ClinicServiceURI { get; set; } = "https://srv.clinicservice.example";

        /// <summary>
        /// The seven questions, in order Q1 to Q7, created in the constructor and used as the
        /// page's binding context; the click handler reads each entry's Answer, which is null until
        /// an option has been chosen.
        /// </summary>
        private ObservableCollection<TriageQuestionnaire> triageQuestionnaires;

        /// <summary>
        /// The dx string as it was before the click handler rewrites it, kept so it can be put back
        /// after the request finishes or fails.
        /// </summary>
        public string OrignalDx { get; set; }

        /// <summary>
        /// Needs the stored dx to contain a '?' followed by at least thirteen '&amp;'-separated
        /// parameters, because answers overwrite indexes 6 to 12 of that list. Any exception,
        /// including one from a missing answer or a failed request, is handled by the catch block.
        /// </summary>
        async void BtnWhereToGo_Clicked(object sender, EventArgs e)
        {
            try
            {
                OrignalDx = MyWellness.VMPatientStatic.symptomsCheck.dx;

                // The query part after the first '?' is split into parameters, so "a?dx=x&sex=m"
                // gives ["dx=x", "sex=m"]; the part before '?' is dropped and is not part of the
                // rebuilt string.
                var v = MyWellness.VMPatientStatic.symptomsCheck.dx.Split('?')[1].Split('&');

                QuestionnaireResult Result = null;

                // The value of the first query parameter becomes the request's dx, so "dx=x" gives
                // "x".
                MyWellness.VMPracticeUserStatic.WhereToGo.dx = v[0].Split('=')[1];

                MyWellness.VMPracticeUserStatic.WhereToGo.dx = MyWellness.VMPracticeUserStatic.WhereToGo.dx;
                // An unanswered question has a null Answer, so reading Answer.Qid throws here and
                // skips the request entirely.
                foreach (var d in triageQuestionnaires)
                {
                    if (d.Answer.Qid == 1)
                    {
                        MyWellness.VMPatientStatic.symptomsCheck.q1 = d.Answer.Value;
                        // Each answer's Qid picks a fixed parameter slot: Qid 1 writes index 6 and
                        // Qid 7 writes index 12, replacing whatever value was at that position.
                        v[6] ="Q1=" + d.Answer.Value;
                    }
                    if (d.Answer.Qid == 2)
                    {
                        MyWellness.VMPatientStatic.symptomsCheck.q2 = d.Answer.Value;
                        v[7] ="Q2=" + d.Answer.Value;
                    }
                    if (d.Answer.Qid == 3)
                    {
                        MyWellness.VMPatientStatic.symptomsCheck.q3 = d.Answer.Value;
                        v[8] ="Q3=" + d.Answer.Value;
                    }
                    if (d.Answer.Qid == 4)
                    {
                        MyWellness.VMPatientStatic.symptomsCheck.q4 = d.Answer.Value;
                        v[9] ="Q4=" + d.Answer.Value;
                    }
                    if (d.Answer.Qid == 5)
                    {
                        MyWellness.VMPatientStatic.symptomsCheck.q5 = d.Answer.Value;
                        v[10] ="Q5=" + d.Answer.Value;
                    }
                    if (d.Answer.Qid == 6)
                    {
                        MyWellness.VMPatientStatic.symptomsCheck.q6 = d.Answer.Value;
                        v[11] ="Q6=" + d.Answer.Value;
                    }
                    if (d.Answer.Qid == 7)
                    {
                        MyWellness.VMPatientStatic.symptomsCheck.q7 = d.Answer.Value;
                        v[12] ="Q7=" + d.Answer.Value;
                    }
                }

                string str = null;

                // Concatenating onto a null string works in C#, so the first pass yields "dx=x&"
                // rather than failing.
                foreach (var s in v)
                {
                    str = str + s + "&";
                }

                // Removes the trailing separator, so ["dx=x", "Q1=2"] becomes "dx=x&Q1=2".
                str = str.TrimEnd('&');
                
                // The rewritten query string stays in the shared object only while the request is
                // in progress; it is restored from OrignalDx afterwards or in the catch block.
                MyWellness.VMPatientStatic.symptomsCheck.dx = str;

                // The progress overlay stays up until navigation completes or the catch block
                // dismisses it.
                CrossHud.Current.Show(null, -1f, MaskType.Clear, true);


                // An unset pregnancy flag is sent as "0" rather than null.
                if (MyWellness.VMPatientStatic.symptomsCheck.pregnant == null)
                {
                    MyWellness.VMPatientStatic.symptomsCheck.pregnant = "0";
                }


                // Conditions are lower-cased before sending; the remaining fields are copied
                // unchanged from the patient's symptom check.
                MyWellness.VMPracticeUserStatic.WhereToGo.conditions = MyWellness.VMPatientStatic.symptomsCheck.conditions.ToLower();
                MyWellness.VMPracticeUserStatic.WhereToGo.pregnant = MyWellness.VMPatientStatic.symptomsCheck.pregnant;
                MyWellness.VMPracticeUserStatic.WhereToGo.q1 = MyWellness.VMPatientStatic.symptomsCheck.q1;
                MyWellness.VMPracticeUserStatic.WhereToGo.q2 = MyWellness.VMPatientStatic.symptomsCheck.q2; ;
                MyWellness.VMPracticeUserStatic.WhereToGo.q3 = MyWellness.VMPatientStatic.symptomsCheck.q3;
                MyWellness.VMPracticeUserStatic.WhereToGo.q4 = MyWellness.VMPatientStatic.symptomsCheck.q4;
                MyWellness.VMPracticeUserStatic.WhereToGo.q5 = MyWellness.VMPatientStatic.symptomsCheck.q5;
                MyWellness.VMPracticeUserStatic.WhereToGo.q6 = MyWellness.VMPatientStatic.symptomsCheck.q6;
                MyWellness.VMPracticeUserStatic.WhereToGo.q7 = MyWellness.VMPatientStatic.symptomsCheck.q7;
                MyWellness.VMPracticeUserStatic.WhereToGo.region = MyWellness.VMPatientStatic.symptomsCheck.region;
                MyWellness.VMPracticeUserStatic.WhereToGo.sex = MyWellness.VMPatientStatic.symptomsCheck.sex;
                MyWellness.VMPracticeUserStatic.WhereToGo.specialties = MyWellness.VMPatientStatic.symptomsCheck.specialties;
                
                MyWellness.VMPracticeUserStatic.WhereToGo.dob = MyWellness.VMPatientStatic.symptomsCheck.dob;



                // The whole where-to-go object is serialized and posted to the service base
                // address plus a fixed path, bypassing the API client's own base address.
                string jsonObject = JsonConvert.SerializeObject(MyWellness.VMPracticeUserStatic.WhereToGo);
                HttpResponseMessage response =  await MyWellness.apiClient.PostWithoutBaseAddressAsync(ClinicServiceURI + "/api/symptomchecker/wheretonow",jsonObject);

                var qstream =  await response.Content.ReadAsStreamAsync();
                // Only a 200 response restores dx and parses the result body; for any other status
                // Result stays null.
                if(response.StatusCode== System.Net.HttpStatusCode.OK)
                {
                    MyWellness.VMPatientStatic.symptomsCheck.dx = OrignalDx;
                    Result= Extensions.Utilities.DeserializeJsonFromStream<QuestionnaireResult>(qstream);
                }
               
                // The triage score arrives as a string and is parsed with Double.Parse before
                // being passed to the gauge page, which is pushed before the overlay is dismissed.
                await Navigation.PushAsync(new TriageGauge(Double.Parse(Result.WhereToNow.TriageScore)));
                CrossHud.Current.Dismiss();
            }
            catch (Exception ex)
            {
                // The overlay is dismissed and dx restored first, so the shared state is the same
                // whatever caused the failure.
                CrossHud.Current.Dismiss();
                MyWellness.VMPatientStatic.symptomsCheck.dx = OrignalDx;
                // Collects the QIDs of questions with no answer; if Q2 and Q5 are unanswered, the
                // message reads "Q2,Q5".
                var ens = triageQuestionnaires.Where(en => en.Answer == null);
                string NLine = string.Empty;
                foreach (var dx in ens)
                {
                    NLine += dx.QID + ",";
                }
                NLine = NLine.TrimEnd(',');
                // When every question has an answer, the failure came from something else, so the
                // exception message is shown instead.
                if (NLine.Length == 0)
                {
                    await DisplayAlert("Error", ex.Message, "OK");
                    return;
                }
                await DisplayAlert("Please answer the following questions.\n", NLine, "OK");
            }

        }

        public double FinalScore { get; set; }

        /// <summary>
        /// Builds the questions in display order, and each option carries the Qid of its question
        /// so an answer can be matched to its slot in the click handler.
        /// </summary>
        public Triage()
        {
            InitializeComponent();

            triageQuestionnaires = new ObservableCollection<TriageQuestionnaire>();

            TriageQuestionnaire Q1 = new TriageQuestionnaire
            {
                QID = "Q1",
                Question = "1) How quickly did your symptoms develop?",
                QuestionOptions = new System.Collections.Generic.List<TriageOption>
                {
                    new TriageOption {Description="Over hours",Value=1,Qid=1 },
                    new TriageOption {Description="Over days",Value=2,Qid=1 },
                    new TriageOption {Description="Over weeks",Value=3,Qid=1 },
                    new TriageOption {Description="Over months",Value=4,Qid=1 },
                },
                QuestionOptionList = new System.Collections.Generic.List<string> { }
            };

            // Copies the option descriptions in order into a plain string list, giving the page a
            // text-only version of the choices alongside the option objects.
            foreach (var d in Q1.QuestionOptions)
            {
                Q1.QuestionOptionList.Add(d.Description);
            }
            triageQuestionnaires.Add(Q1);


            TriageQuestionnaire Q2 = new TriageQuestionnaire
            {
                QID = "Q2",
                Question = "2) How long have you had your symptoms?",
                QuestionOptions = new System.Collections.Generic.List<TriageOption>
                {
                    new TriageOption {Description="1-6 days",Value=1,Qid=2 },
                    new TriageOption {Description="Weeks",Value=2,Qid=2 },
                    new TriageOption {Description="Months",Value=3,Qid=2 },
                },
                QuestionOptionList = new System.Collections.Generic.List<string> { }
            };
            foreach (var d in Q2.QuestionOptions)
            {
                Q2.QuestionOptionList.Add(d.Description);
            }
            triageQuestionnaires.Add(Q2);

            TriageQuestionnaire Q3 = new TriageQuestionnaire
            {
                QID = "Q3",
                Question = "3) How have your symptoms changed over the last few hours/days?",
                QuestionOptions = new System.Collections.Generic.List<TriageOption>
                {
                    new TriageOption {Description="Better",Value=1,Qid=3 },
                    new TriageOption {Description="Same",Value=2,Qid=3 },
                    new TriageOption {Description="Worse",Value=3,Qid=3},
                },
                QuestionOptionList = new System.Collections.Generic.List<string> { }
            };
            foreach (var d in Q3.QuestionOptions)
            {
                Q3.QuestionOptionList.Add(d.Description);
            }
            triageQuestionnaires.Add(Q3);


            TriageQuestionnaire Q4 = new TriageQuestionnaire
            {
                QID = "Q4",
                Question = "4) How much pain or discomfort are you in?",
                QuestionOptions = new System.Collections.Generic.List<TriageOption>
                {
                    new TriageOption {Description="None",Value=1,Qid=4 },
                    new TriageOption {Description="Mild Discomfort",Value=2,Qid=4 },
                    new TriageOption {Description="Very Uncomfortable",Value=3,Qid=4},
                    new TriageOption {Description="Unbearable",Value=4,Qid=4},
                },
                QuestionOptionList = new System.Collections.Generic.List<string> { }
            };
            foreach (var d in Q4.QuestionOptions)
            {
                Q4.QuestionOptionList.Add(d.Description);
            }
            triageQuestionnaires.Add(Q4);
            TriageQuestionnaire Q5 = new TriageQuestionnaire
            {
                QID = "Q5",
                Question = "5) How are your symptoms affecting your daily activities?",
                QuestionOptions = new System.Collections.Generic.List<TriageOption>
                {
                    new TriageOption {Description="No affect",Value=1,Qid=5 },
                    new TriageOption {Description="Struggling to carry out usual activities",Value=2,Qid=5 },
                    new TriageOption {Description="Unable to carry out usual activities",Value=3,Qid=5}
                },
                QuestionOptionList = new System.Collections.Generic.List<string> { }
            };
            foreach (var d in Q5.QuestionOptions)
            {
                Q5.QuestionOptionList.Add(d.Description);
            }
            triageQuestionnaires.Add(Q5);
            TriageQuestionnaire Q6 = new TriageQuestionnaire
            {
                QID = "Q6",
                Question = "6) Do you feel better after taking medication for your symptoms?",
                QuestionOptions = new System.Collections.Generic.List<TriageOption>
                {
                    new TriageOption {Description="Not taking any",Value=1,Qid=6 },
                    new TriageOption {Description="Yes",Value=2,Qid=6 },
                    new TriageOption {Description="No",Value=3,Qid=6}
                },
                QuestionOptionList = new System.Collections.Generic.List<string> { }
            };
            foreach (var d in Q6.QuestionOptions)
            {
                Q6.QuestionOptionList.Add(d.Description);
            }
            triageQuestionnaires.Add(Q6);
            // The listing order differs from the values here: "Yes" comes first with value 2 and
            // "No" second with value 1, so what is sent comes from Value, not from position.
            TriageQuestionnaire Q7 = new TriageQuestionnaire
            {
                QID = "Q7",
                Question = "7) Do you have any other serious, long term conditions such as diabetes, cancer, heart condition etc?",
                QuestionOptions = new System.Collections.Generic.List<TriageOption>
                {
                    new TriageOption {Description="Yes",Value=2,Qid=7 },
                    new TriageOption {Description="No",Value=1,Qid=7 }
                },
                QuestionOptionList = new System.Collections.Generic.List<string> { }
            };
            foreach (var d in Q7.QuestionOptions)
            {
                Q7.QuestionOptionList.Add(d.Description);
            }
            triageQuestionnaires.Add(Q7);

            // The collection itself becomes the binding context, so the page binds to these same
            // question objects, and their Answer values are the ones the click handler reads.
            this.BindingContext = triageQuestionnaires;

        }
    }
}
