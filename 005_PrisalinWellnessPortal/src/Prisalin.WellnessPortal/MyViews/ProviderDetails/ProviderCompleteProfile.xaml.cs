/*
 * Builds a provider's full profile panel. It reads profile JSON into a ProviderEducationDetail and
 * appends one ProviderInfoCard to ProviderInfoStack for each section that has content, in a fixed
 * order: professional statement, board certifications, hospital affiliations, education, clinical
 * interests, languages, specialities and departments. The two constructors differ only in where
 * the JSON and the address come from. Both read the list sections from
 * VMProviderStatic.SelectedProvider, write its ProviderInterest and Address, and then bind the
 * view to it. That shared provider must be set before either constructor runs, and the values
 * written here are seen by everything else that reads it.
 */
using Android.Text;
using LUMISOFT.MyWellnessPortal.Model;
using static LUMISOFT.MyWellnessPortal.MyWellness;
using Prisalin.WellnessPortal.MyControls;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prisalin.WellnessPortal.MyModels;

namespace Prisalin.WellnessPortal.MyViews.ProviderDetails
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProviderCompleteProfile : ContentView
    {

        /// <summary>
        /// Each list starts empty and is filled only by a constructor. A section's card receives
        /// the collection instance itself as its Items, and it is added only when that section has
        /// at least one entry.
        /// </summary>
        public ObservableCollection<string> HospitalsAffiliations { get; set; } = new ObservableCollection<string>(new List<string>());
        public ObservableCollection<string> BoardCertifications { get; set; } = new ObservableCollection<string>(new List<string>());
        public ObservableCollection<string> Educations { get; set; } = new ObservableCollection<string>(new List<string>());
        public ObservableCollection<string> AboutMe { get; set; } = new ObservableCollection<string>(new List<string>());
        public ObservableCollection<string> ClinicalInterests { get; set; } = new ObservableCollection<string>(new List<string>());
        public ObservableCollection<string> Languages { get; set; } = new ObservableCollection<string>(new List<string>());
        public ObservableCollection<string> Specialities { get; set; } = new ObservableCollection<string>(new List<string>());
        public ObservableCollection<string> Departments { get; set; } = new ObservableCollection<string>(new List<string>());

        /// <summary>
        /// public ctor
        /// </summary>
        /// <param name="provider"></param>
        public ProviderCompleteProfile(Provider provider)
        {
            // InitializeComponent has to run first because it creates ProviderInfoStack, which
            // every later step appends to.
            InitializeComponent();

            ///
            /// extract and lay out the profile json's ui
            ///
            try
            {
                // Only the first ProviderProfile entry's JSON is read, and the provider argument
                // is used for nothing else. Any exception stops the try block where it happened:
                // cards already added stay on screen, and later cards, the Address write and the
                // binding are skipped.
                ProviderEducationDetail ped = Newtonsoft.Json.JsonConvert.DeserializeObject<ProviderEducationDetail>(provider.ProviderProfile[0].ProfileJSON);

                String proStatment = null;
                // Html.FromHtml turns the HTML statement into styled text, and ToString drops the
                // markup, so only trimmed plain text reaches the card. A statement that is blank
                // after trimming gets no card.
                proStatment = Html.FromHtml(ped.ProfessionalStatement).ToString().Trim();


                if (proStatment != null && !(string.IsNullOrEmpty(proStatment)))
                {
                    ProviderInfoStack.Children.Add(new ProviderInfoCard() { HeaderName = "Professional Statement", Items = new List<string> { proStatment } });
                }


                string education = null;

                // Each entry's Value is formatted as institution, degree in parentheses, then
                // year; for example "Inst", "MD" and 1999 give "Inst (MD) on 1999". The list is
                // filled here, but its card is added after the certification and hospital cards.
                foreach (var edu in ped.Education)
                {
                    education = $"{edu.Value.InstitutionName} ({edu.Value.Degree}) on {edu.Value.YearGraduated}";

                    Educations.Add(education);

                }

                if (ped.BoardCertification.Any())
                {

                    foreach (var certification in ped.BoardCertification)
                        BoardCertifications.Add(certification.InstitutionName);
                      

                     ProviderInfoStack.Children.Add(new ProviderInfoCard() { HeaderName = "Board Certifications", Items = BoardCertifications });
                }
                if (ped.HospitalsAffiliations.Any())
                {

                    foreach (var hospital in ped.HospitalsAffiliations)
                        HospitalsAffiliations.Add(hospital.HospitalName);


                    ProviderInfoStack.Children.Add(new ProviderInfoCard() { HeaderName = "Hospital Affiliations", Items = HospitalsAffiliations });
                }



                if (Educations.Count > 0)
                {
                    ProviderInfoStack.Children.Add(new ProviderInfoCard() { HeaderName = "Educations", Items = Educations });
                }

                // Clinical interests, languages, specialities and departments come from the shared
                // SelectedProvider rather than from the deserialized JSON.
                foreach (var ci in VMProviderStatic.SelectedProvider.ProviderCIs)
                {
                    ClinicalInterests.Add(ci.ClinicalInterest.ClinicalInterestClinicalInterest);
                }

                if (ClinicalInterests.Count > 0)
                {
                    ProviderInfoStack.Children.Add(new ProviderInfoCard() { HeaderName = "Clinical Interest", Items = ClinicalInterests });
                }

                foreach (var language in VMProviderStatic.SelectedProvider.ProviderLanguages)
                {
                    Languages.Add(language.Language.LanguageName);
                }



                if (Languages.Count > 0)
                {
                    ProviderInfoStack.Children.Add(new ProviderInfoCard() { HeaderName = "Language Spoken", Items = Languages });
                }

                foreach (var speciality in VMProviderStatic.SelectedProvider.ProviderSpecialities)
                {
                    Specialities.Add(speciality.Speciality.SpecialityName);
                }

                if (Specialities.Count > 0)
                {
                    ProviderInfoStack.Children.Add(new ProviderInfoCard() { HeaderName = "Specialities", Items = Specialities });
                }

                foreach (var department in VMProviderStatic.SelectedProvider.ProviderDepartments)
                {
                    Departments.Add(department.Department);
                    // Each department is put in front of the current ProviderInterest, followed by
                    // a comma. With departments A then B and a null starting value, this gives
                    // "A," and then "B,A,". The result is written back to the shared provider, so
                    // it builds on whatever value it already held.
                    VMProviderStatic.SelectedProvider.ProviderInterest = department.Department + "," + VMProviderStatic.SelectedProvider.ProviderInterest;

                }

                if (VMProviderStatic.SelectedProvider.ProviderInterest != null)
                {
                    // TrimEnd removes the trailing commas, turning "B,A," into "B,A". The null
                    // check skips this when there were no departments and no earlier value.
                    VMProviderStatic.SelectedProvider.ProviderInterest = VMProviderStatic.SelectedProvider.ProviderInterest.TrimEnd(',');
                }

                if (Departments.Count > 0)
                {
                    ProviderInfoStack.Children.Add(new ProviderInfoCard() { HeaderName = "Departments", Items = Departments });
                }

                // The address joins the practice's two address lines with a newline between them.
                VMProviderStatic.SelectedProvider.Address = VMProviderStatic.SelectedProvider.Practice.AddressLine1 + "\n" + VMProviderStatic.SelectedProvider.Practice.AddressLine2;
                // The binding is set last, so XAML bindings on this view read the Address and
                // ProviderInterest values written just above.
                BindingContext = VMProviderStatic.SelectedProvider;
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Public ctor
        /// </summary>
        /// <param name="Address"></param>
        public ProviderCompleteProfile(string Address)
        {
            // Nothing in this constructor is wrapped in a try block, so a failure in deserializing
            // or in any later step propagates to whoever creates the view.
            InitializeComponent();

            // The profile JSON comes from the shared SelectedVC24Doctor, while the section lists
            // below still come from SelectedProvider.
            ProviderEducationDetail ped = Newtonsoft.Json.JsonConvert.DeserializeObject<ProviderEducationDetail>(VMProviderStatic.SelectedVC24Doctor.ProfileJson);

            string proStatment = null;
            proStatment = Html.FromHtml(ped.ProfessionalStatement).ToString().Trim();


            if (proStatment != null && !(string.IsNullOrEmpty(proStatment)))
            {
                ProviderInfoStack.Children.Add(new ProviderInfoCard() { HeaderName = "Professional Statement", Items = new List<string> { proStatment } });
            }


            string education = null;

            // The sections are built in the same order and by the same rules as in the provider
            // constructor, including the education format and the card order.
            foreach (var edu in ped.Education)
            {
                education = $"{edu.Value.InstitutionName} ({edu.Value.Degree}) on {edu.Value.YearGraduated}";

                Educations.Add(education);

            }

            if (ped.BoardCertification.Any())
            {

                foreach (var certification in ped.BoardCertification)
                    BoardCertifications.Add(certification.InstitutionName);


                ProviderInfoStack.Children.Add(new ProviderInfoCard() { HeaderName = "Board Certifications", Items = BoardCertifications });
            }
            if (ped.HospitalsAffiliations.Any())
            {

                foreach (var hospital in ped.HospitalsAffiliations)
                    HospitalsAffiliations.Add(hospital.HospitalName);


                ProviderInfoStack.Children.Add(new ProviderInfoCard() { HeaderName = "Hospital Affiliations", Items = HospitalsAffiliations });
            }



            if (Educations.Count > 0)
            {
                ProviderInfoStack.Children.Add(new ProviderInfoCard() { HeaderName = "Educations", Items = Educations });
            }

            foreach (var ci in VMProviderStatic.SelectedProvider.ProviderCIs)
            {
                ClinicalInterests.Add(ci.ClinicalInterest.ClinicalInterestClinicalInterest);
            }

            if (ClinicalInterests.Count > 0)
            {
                ProviderInfoStack.Children.Add(new ProviderInfoCard() { HeaderName = "Clinical Interest", Items = ClinicalInterests });
            }

            foreach (var language in VMProviderStatic.SelectedProvider.ProviderLanguages)
            {
                Languages.Add(language.Language.LanguageName);
            }



            if (Languages.Count > 0)
            {
                ProviderInfoStack.Children.Add(new ProviderInfoCard() { HeaderName = "Language Spoken", Items = Languages });
            }

            foreach (var speciality in VMProviderStatic.SelectedProvider.ProviderSpecialities)
            {
                Specialities.Add(speciality.Speciality.SpecialityName);
            }

            if (Specialities.Count > 0)
            {
                ProviderInfoStack.Children.Add(new ProviderInfoCard() { HeaderName = "Specialities", Items = Specialities });
            }

            foreach (var department in VMProviderStatic.SelectedProvider.ProviderDepartments)
            {
                Departments.Add(department.Department);
                // As in the other constructor, departments are prepended to ProviderInterest on
                // the shared provider, and the trailing comma is trimmed afterwards.
                VMProviderStatic.SelectedProvider.ProviderInterest = department.Department + "," + VMProviderStatic.SelectedProvider.ProviderInterest;

            }

            if (VMProviderStatic.SelectedProvider.ProviderInterest != null)
            {
                VMProviderStatic.SelectedProvider.ProviderInterest = VMProviderStatic.SelectedProvider.ProviderInterest.TrimEnd(',');
            }

            if (Departments.Count > 0)
            {
                ProviderInfoStack.Children.Add(new ProviderInfoCard() { HeaderName = "Departments", Items = Departments });
            }

            // The caller's address string is used verbatim in place of the practice-derived
            // address. It is stored on the shared provider before binding, so the bound view shows
            // it.
            VMProviderStatic.SelectedProvider.Address = Address;
            BindingContext = VMProviderStatic.SelectedProvider;

        }
    }
}
