/*
 * Runs a doctor search form. The constructor fills three Syncfusion combo boxes (gender,
 * speciality, clinical interest) from hard-coded option lists and adds a Close toolbar button. The
 * text and selection handlers keep one shared FindADoctor criteria object in step with what the
 * user types or picks. BtnSave_Clicked copies any selected items and the name into that object,
 * then the private FindADoctor method turns empty strings into null, returns early when all four
 * criteria are null, and otherwise posts the object as JSON behind a HUD. A non-empty result opens
 * a DoctorList page, an empty one shows "No record found", and a null result shows nothing.
 * BtnClear_Clicked resets the controls and nulls every criterion; because several handlers write
 * the same fields, the last writer decides what is sent.
 */
using Prisalin.WellnessPortal.Fonts;
using Prisalin.WellnessPortal.MyControls.Visual;
using Prisalin.WellnessPortal.MyModels;
using Newtonsoft.Json;
using Plugin.Hud;
using Plugin.Hud.Abstractions;
using Syncfusion.XForms.ComboBox;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FindDoctor : ContentPage
    {
        /// <summary>
        /// Criteria object shared by every handler below and serialized whole as the request body.
        /// The constructor creates it once and this class never replaces it, so values persist
        /// between searches until a handler, BtnSave_Clicked or BtnClear_Clicked overwrites them.
        /// It is a public settable property, so code outside the page can assign another instance,
        /// and the next search then sends that instance.
        /// </summary>
        public FindADoctor _FindADoctor { get; set; }
        /// <summary>
        /// Builds the gender options. Each call allocates a new list, so the constructor's
        /// projection of it cannot affect a later caller. The text of each entry becomes a
        /// combo-box item, and that same text is what lands in the Gender criterion when picked, so
        /// the server receives "Male" or "Female" exactly as spelled here.
        /// </summary>
        public List<AutoDataComplete> GetList()
        {
            // Entries are added in the written order, and the constructor copies them in that same
            // order into the combo box's data source; nothing in this class sorts them.
            List<AutoDataComplete> List = new List<AutoDataComplete>
            {
                new AutoDataComplete
                {
                    // Only DisplayField is set on each entry, and it is the only member the
                    // constructor reads from these objects, so any other AutoDataComplete members
                    // keep their default values.
                    DisplayField = "Male"
                },
                 new AutoDataComplete
                {
                    DisplayField = "Female"
                }
            };
            // The caller receives the concrete List, so it may add or remove entries; the next
            // call still rebuilds the list from the literals above.
            return List;
        }
        /// <summary>
        /// Builds a department option list in the same shape as the other option builders: one
        /// AutoDataComplete per entry, only DisplayField filled, and a fresh list on every call, so
        /// changes a caller makes to the returned list do not carry over to later calls.
        /// </summary>
        public List<AutoDataComplete> GetDepartmentList()
        {
            // Entries appear in the written order; a slash inside an entry, as in
            // "Hematology/Oncology", is part of one value, not a separator between two values.
            List<AutoDataComplete> List = new List<AutoDataComplete>
            {
                new AutoDataComplete
                {
                    // As in the other lists, the display text is the whole value; there is no
                    // separate code or identifier on each entry.
                    DisplayField = "Dermatology"
                },new AutoDataComplete
                {
                    DisplayField="Medicine"
                },new AutoDataComplete
                {
                    DisplayField="Allergy-Immunology"
                },new AutoDataComplete
                {
                    DisplayField="Cardiology"
                },new AutoDataComplete
                {
                    DisplayField="Endocrinology"
                },new AutoDataComplete
                {
                    DisplayField="Gastroenterology"
                },new AutoDataComplete
                {
                    DisplayField="General Internal Medicine"
                },new AutoDataComplete
                {
                    DisplayField="Hematology/Oncology"
                },new AutoDataComplete
                {
                    DisplayField="Hepatology"
                },new AutoDataComplete
                {
                    DisplayField="Infectious Diseases"
                },new AutoDataComplete
                {
                    DisplayField="Nephrology"
                },new AutoDataComplete
                {
                    DisplayField="Pulmonary"
                },new AutoDataComplete
                {
                    DisplayField="Rheumatology"
                },new AutoDataComplete
                {
                    DisplayField="Neurological Surgery"
                },new AutoDataComplete
                {
                    DisplayField="Neurology"
                },
                new AutoDataComplete
                {
                    DisplayField="Obstetrics and Gynecology"
                },
                new AutoDataComplete
                {
                    DisplayField="Gynecology"
                },
                new AutoDataComplete
                {
                    DisplayField="Reproductive Genetics"
                },
                new AutoDataComplete
                {
                    DisplayField="Gynecologic Oncology"
                },
                new AutoDataComplete
                {
                    DisplayField="Orthopaedic Surgery"
                },
                new AutoDataComplete
                {
                    DisplayField="Orthopaedic Oncology"
                },
                new AutoDataComplete
                {
                    DisplayField="Pathology"
                },
                new AutoDataComplete
                {
                    DisplayField="Pediatrics"
                },
                new AutoDataComplete
                {
                    DisplayField="Neonatology"
                },
                new AutoDataComplete
                {
                    DisplayField="Psychiatry"
                },
                new AutoDataComplete
                {
                    DisplayField="Neuropsychology"
                },
                new AutoDataComplete
                {
                    DisplayField="Psychology"
                },
                new AutoDataComplete
                {
                    DisplayField="Radiology"
                },
                new AutoDataComplete
                {
                    DisplayField="Diagnostic Radiology"
                },
                new AutoDataComplete
                {
                    DisplayField="Neuroradiology"
                },
                new AutoDataComplete
                {
                    DisplayField="Nuclear Medicine"
                },
                new AutoDataComplete
                {
                    DisplayField="Surgery"
                },
                new AutoDataComplete
                {
                    DisplayField="Breast Surgery"
                },
                new AutoDataComplete
                {
                    DisplayField="Cardiothoracic Surgery"
                },
                new AutoDataComplete
                {
                    DisplayField="Gastrointestinal and Oncologic Surgery"
                },
                new AutoDataComplete
                {
                    DisplayField="General Surgery"
                },
                new AutoDataComplete
                {
                    DisplayField="Plastic and Reconstructive Surgery"
                },
                new AutoDataComplete
                {
                    DisplayField="Surgical Oncology"
                },
                new AutoDataComplete
                {
                    DisplayField="Vascular Surgery"
                },
                new AutoDataComplete
                {
                    DisplayField="Urology"
                }
            };
            // A new list is returned each time, so callers that filter or extend it do not change
            // what the next caller sees.
            return List;
        }
        /// <summary>
        /// Builds the clinical-interest options bound to DropdownClinicalInterest. When one is
        /// picked, BtnSave_Clicked copies its text into ClinincalInterest, and the search request
        /// sends that text exactly, so editing an entry's wording here changes the value the server
        /// receives for it.
        /// </summary>
        public List<AutoDataComplete> GetClinicalInterestList()
        {
            // The combo box shows these in the written order. Entries that read alike, such as
            // "Chemical Peel" and "Chemical Peels", are separate strings, and each is sent exactly
            // as written when chosen; merging or renaming them changes the search value.
            List<AutoDataComplete> List = new List<AutoDataComplete>
            {
                new AutoDataComplete
                {
                    // Only DisplayField is set; the constructor projects each entry to this string
                    // and binds the string, not the AutoDataComplete object, to the combo box.
                    DisplayField="Adult Orthodontics"
                },new AutoDataComplete
                {
                    DisplayField="Aesthetic Laser and Botox"
                },new AutoDataComplete
                {
                    DisplayField="Allograft Tendon"
                },new AutoDataComplete
                {
                    DisplayField="Alopecia Areata"
                },new AutoDataComplete
                {
                    DisplayField="Ambulatory Phlebectomy"
                },new AutoDataComplete
                {
                    DisplayField="Anal Cancer"
                },new AutoDataComplete
                {
                    DisplayField="Anal Dysplasia"
                },new AutoDataComplete
                {
                    DisplayField="Anal Fissure"
                },new AutoDataComplete
                {
                    DisplayField="Anal Fistula"
                },new AutoDataComplete
                {
                    DisplayField="Anal Incontinence"
                },new AutoDataComplete
                {
                    DisplayField="Anorectal Disease"
                },new AutoDataComplete
                {
                    DisplayField="Arthoscopic Surgery"
                },
                new AutoDataComplete
                {
                    DisplayField="Atopic Dermatitis"
                },
                new AutoDataComplete
                {
                    DisplayField="Atypical Moles"
                },
                new AutoDataComplete
                {
                    DisplayField="Atypical Skin Infections"
                },
                new AutoDataComplete
                {
                    DisplayField="Autoimmune Epilepsy"
                },
                new AutoDataComplete
                {
                    DisplayField="Autoimmune Skin Disease"
                },
                new AutoDataComplete
                {
                    DisplayField="B-Cell Lymphoma"
                },
                new AutoDataComplete
                {
                    DisplayField="Behcet's Disease"
                },
                new AutoDataComplete
                {
                    DisplayField="Bleaching"
                },
                new AutoDataComplete
                {
                    DisplayField="Blistering Diseases"
                },
                new AutoDataComplete
                {
                    DisplayField="Bonding"
                },
                new AutoDataComplete
                {
                    DisplayField="Bone Marrow Transplantation / Lupus"
                },
                new AutoDataComplete
                {
                    DisplayField="Bone Marrow Transplantation / Rheumatoid Arthritis"
                },
                new AutoDataComplete
                {
                    DisplayField="Botox Injections"
                },
                new AutoDataComplete
                {
                    DisplayField="Breast Cancer"
                },
                new AutoDataComplete
                {
                    DisplayField="Breast Cytology"
                },
                new AutoDataComplete
                {
                    DisplayField="Breast Disease"
                },
                new AutoDataComplete
                {
                    DisplayField="Bridges"
                },
                new AutoDataComplete
                {
                    DisplayField="Bullous Phemphigoid"
                },
                new AutoDataComplete
                {
                    DisplayField="Cartilage Restoration and Transplantation"
                },
                new AutoDataComplete
                {
                    DisplayField="Chemical Peel"
                },
                new AutoDataComplete
                {
                    DisplayField="Chemical Peels"
                },
                new AutoDataComplete
                {
                    DisplayField="Cholesterol Disorders"
                },
                new AutoDataComplete
                {
                    DisplayField="Chronic Inflammatory Demyelinating Polyneuropathy"
                },
                new AutoDataComplete
                {
                    DisplayField="Clearlight"
                },
                new AutoDataComplete
                {
                    DisplayField="Clinical and Didactic Education for Resident Physicians and Physician Assistants"
                },
                new AutoDataComplete
                {
                    DisplayField="Clinical Research"
                },
                new AutoDataComplete
                {
                    DisplayField="Collagen Injections"
                },
                new AutoDataComplete
                {
                    DisplayField="Collagen Vascular Disease"
                },
                new AutoDataComplete
                {
                    DisplayField="Colon Cancer"
                },
                new AutoDataComplete
                {
                    DisplayField="Colon Cancer Prevention"
                },
                new AutoDataComplete
                {
                    DisplayField="Colon Cancer Screening"
                },
                new AutoDataComplete
                {
                    DisplayField="Colon Polyps"
                },
                new AutoDataComplete
                {
                    DisplayField="Colon Surgery"
                },
                new AutoDataComplete
                {
                    DisplayField="Colon / Rectal Cancer"
                },
                new AutoDataComplete
                {
                    DisplayField="Colon / Rectal Disease"
                },
                new AutoDataComplete
                {
                    DisplayField="Colon / Rectal Surgery"
                },
                new AutoDataComplete
                {
                    DisplayField="Colonoscopy"
                },
                new AutoDataComplete
                {
                    DisplayField="Complex Dermatology"
                },
                new AutoDataComplete
                {
                    DisplayField="Connective Tissue Disorders"
                },
                new AutoDataComplete
                {
                    DisplayField="Contact Dermatitis"
                },
                new AutoDataComplete
                {
                    DisplayField="Contact Dermatitis - Patch Test"
                },
                new AutoDataComplete
                {
                    DisplayField="Cosmetic Fillers"
                },
                new AutoDataComplete
                {
                    DisplayField="Cosmetic / Aesthetic Dentistry"
                },
                new AutoDataComplete
                {
                    DisplayField="Cosmetic / Aesthetic Dermatology"
                },
                new AutoDataComplete
                {
                    DisplayField="Cosmetic / Aesthetic Surgery"
                },
                new AutoDataComplete
                {
                    DisplayField="Crohn's Disease"
                },
                new AutoDataComplete
                {
                    DisplayField="Crowns"
                },
                new AutoDataComplete
                {
                    DisplayField="Cryosurgery"
                },
                new AutoDataComplete
                {
                    DisplayField="Cryotherapy"
                },
                new AutoDataComplete
                {
                    DisplayField="Cutaneous Lymphomas"
                },
                new AutoDataComplete
                {
                    DisplayField="Dental Implants"
                },
                new AutoDataComplete
                {
                    DisplayField="Dentures"
                },
                new AutoDataComplete
                {
                    DisplayField="Dentures - Complete"
                },
                new AutoDataComplete
                {
                    DisplayField="Dentures - Partial"
                },
                new AutoDataComplete
                {
                    DisplayField="Dermabrasion"
                },
                new AutoDataComplete
                {
                    DisplayField="Dermal Fillers(Juvederm"
                },
                new AutoDataComplete
                {
                    DisplayField="Dermatopathology"
                },
                new AutoDataComplete
                {
                    DisplayField="Diverticulitis"
                },
                new AutoDataComplete
                {
                    DisplayField="Dry Mouth"
                },
                new AutoDataComplete
                {
                    DisplayField="Eczema(19)"
                },
                new AutoDataComplete
                {
                    DisplayField="Electroencephalography(EEG)"
                },
                new AutoDataComplete
                {
                    DisplayField="Electromyography(EMG)"
                },
                new AutoDataComplete
                {
                    DisplayField="Endodontics(Root Canal Therapy)"
                },
                new AutoDataComplete
                {
                    DisplayField="Epilepsy"
                },
                new AutoDataComplete
                {
                    DisplayField="Epilepsy(Medical and Surgical)"
                },
                new AutoDataComplete
                {
                    DisplayField="Epilepsy(Temporal Lobe)"
                },
                new AutoDataComplete
                {
                    DisplayField="Epilepsy Surgery"
                },
                new AutoDataComplete
                {
                    DisplayField="Erythroderma"
                },
                new AutoDataComplete
                {
                    DisplayField="Ethnic Skin"
                },
                new AutoDataComplete
                {
                    DisplayField="Evoked Potentials"
                },
                new AutoDataComplete
                {
                    DisplayField="Extractions"
                },
                new AutoDataComplete
                {
                    DisplayField="Family Medicine"
                },
                new AutoDataComplete
                {
                    DisplayField="Family / General Dentistry"
                },
                new AutoDataComplete
                {
                    DisplayField="Fine Needle Aspiration Biopsy"
                },
                new AutoDataComplete
                {
                    DisplayField="Fissure"
                },
                new AutoDataComplete
                {
                    DisplayField="Fistula)"
                },
                new AutoDataComplete
                {
                    DisplayField="Food Allergy"
                },
                new AutoDataComplete
                {
                    DisplayField="Food Sensitivity"
                },
                new AutoDataComplete
                {
                    DisplayField="Full Mouth Reconstruction"
                },
                new AutoDataComplete
                {
                    DisplayField="Full - body Skin Exams to Screen for Cancer"
                },
                new AutoDataComplete
                {
                    DisplayField="Gallbladder Disorders"
                },
                new AutoDataComplete
                {
                    DisplayField="Gastrointestinal Cancer"
                },
                new AutoDataComplete
                {
                    DisplayField="General Dentistry"
                },
                new AutoDataComplete
                {
                    DisplayField="General Dermatology"
                },
                new AutoDataComplete
                {
                    DisplayField="General Neurology"
                },
                new AutoDataComplete
                {
                    DisplayField="Genetic Skin Disorders"
                },
                new AutoDataComplete
                {
                    DisplayField="Genital Dermatology"
                },
                new AutoDataComplete
                {
                    DisplayField="Genitourinary Malignancies"
                },
                new AutoDataComplete
                {
                    DisplayField="Geriatrics"
                },
                new AutoDataComplete
                {
                    DisplayField="Gynecologic Cytology"
                },
                new AutoDataComplete
                {
                    DisplayField="Hair and Nail Disorders"
                },
                new AutoDataComplete
                {
                    DisplayField="Hair Loss"
                },
                new AutoDataComplete
                {
                    DisplayField="Hair Loss / Transplantation"
                },
                new AutoDataComplete
                {
                    DisplayField="Headaches"
                },
                new AutoDataComplete
                {
                    DisplayField="Hemangiomas"
                },
                new AutoDataComplete
                {
                    DisplayField="Hemorrhoids"
                },
                new AutoDataComplete
                {
                    DisplayField="Hereditary Cancer Syndromes"
                },
                new AutoDataComplete
                {
                    DisplayField="Hernia"
                },
                new AutoDataComplete
                {
                    DisplayField="Hernia - Complex Abdominal Wall Repair"
                },
                new AutoDataComplete
                {
                    DisplayField="High Risk Skin Cancer"
                },
                new AutoDataComplete
                {
                    DisplayField="Hirsutism(Excessive Body Hair)"
                },
                new AutoDataComplete
                {
                    DisplayField="Holistic Medicine"
                },
                new AutoDataComplete
                {
                    DisplayField="Human Immunodeficiency Virus(HIV / AIDS)"
                },
                new AutoDataComplete
                {
                    DisplayField="Hyperhidrosis"
                },
                new AutoDataComplete
                {
                    DisplayField="Hyperlipidemia"
                },
                new AutoDataComplete
                {
                    DisplayField="Immediate Care"
                },
                new AutoDataComplete
                {
                    DisplayField="Implant Restorations"
                },
                new AutoDataComplete
                {
                    DisplayField="Implants"
                },
                new AutoDataComplete
                {
                    DisplayField="Inflammatory Bowel Disease"
                },
                new AutoDataComplete
                {
                    DisplayField="Inflammatory Disease"
                },
                new AutoDataComplete
                {
                    DisplayField="Integrative Medicine"
                },
                new AutoDataComplete
                {
                    DisplayField="Intraoperative Monitoring"
                },
                new AutoDataComplete
                {
                    DisplayField="Invisalign"
                },
                new AutoDataComplete
                {
                    DisplayField="Irritable Bowel Syndrome"
                },
                new AutoDataComplete
                {
                    DisplayField="Knee and Shoulder Replacement"
                },
                new AutoDataComplete
                {
                    DisplayField="Knee Ligament Reconstruction using Hamstring"
                },
                new AutoDataComplete
                {
                    DisplayField="Laparoscopic Colon Surgery"
                },
                new AutoDataComplete
                {
                    DisplayField="Laparoscopic J-Pouch Surgery"
                },
                new AutoDataComplete
                {
                    DisplayField="Laparoscopic Surgery"
                },
                new AutoDataComplete
                {
                    DisplayField="Laser Hair Removal"
                },
                new AutoDataComplete
                {
                    DisplayField="Laser Procedures"
                },
                new AutoDataComplete
                {
                    DisplayField="Laser Skin Rejuvenation"
                },
                new AutoDataComplete
                {
                    DisplayField="Laser Surgery"
                },
                new AutoDataComplete
                {
                    DisplayField="Laser Therapy"
                },
                new AutoDataComplete
                {
                    DisplayField="Lasers"
                },
                new AutoDataComplete
                {
                    DisplayField="Liposuction"
                },
                new AutoDataComplete
                {
                    DisplayField="Long - Term Critical Care Monitoring"
                },
                new AutoDataComplete
                {
                    DisplayField="Lupus"
                },
                new AutoDataComplete
                {
                    DisplayField="Lymphomatoid Papulosis"
                },
                new AutoDataComplete
                {
                    DisplayField="Magnetoencephalography"
                },
                new AutoDataComplete
                {
                    DisplayField="Makeup Application"
                },
                new AutoDataComplete
                {
                    DisplayField="Medical Dermatology"
                },
                new AutoDataComplete
                {
                    DisplayField="Medical Facials"
                },
                new AutoDataComplete
                {
                    DisplayField="Melanoma"
                },
                new AutoDataComplete
                {
                    DisplayField="Microdermabrasion"
                },
                new AutoDataComplete
                {
                    DisplayField="Mohs Surgery"
                },
                new AutoDataComplete
                {
                    DisplayField="Mole and Cyst Removals"
                },
                new AutoDataComplete
                {
                    DisplayField="Moles"
                },
                new AutoDataComplete
                {
                    DisplayField="Multiple Sclerosis"
                },
                new AutoDataComplete
                {
                    DisplayField="Musculoskeletal Disorders"
                },
                new AutoDataComplete
                {
                    DisplayField="Musculoskeletal Ultrasound"
                },
                new AutoDataComplete
                {
                    DisplayField="Myasthenia Gravis"
                },
                new AutoDataComplete
                {
                    DisplayField="Mycosis Fungoides"
                },
                new AutoDataComplete
                {
                    DisplayField="Neuromuscular Disease"
                },
                new AutoDataComplete
                {
                    DisplayField="Nevi"
                },
                new AutoDataComplete
                {
                    DisplayField="Non - Surgical Face - Lifts"
                },
                new AutoDataComplete
                {
                    DisplayField="Occupational Dermatology"
                },
                new AutoDataComplete
                {
                    DisplayField="Occupational Medicine"
                },
                new AutoDataComplete
                {
                    DisplayField="Oncology"
                },
                new AutoDataComplete
                {
                    DisplayField="Orthobiologics"
                },
                new AutoDataComplete
                {
                    DisplayField="Parapsoriasis"
                },
                new AutoDataComplete
                {
                    DisplayField="Parathyroid Disease"
                },
                new AutoDataComplete
                {
                    DisplayField="Patch Testing"
                },
                new AutoDataComplete
                {
                    DisplayField="Patellar"
                },
                new AutoDataComplete
                {
                    DisplayField="Pediatric Dermatology"
                },
                new AutoDataComplete
                {
                    DisplayField="Pelvic Floor Disorders"
                },
                new AutoDataComplete
                {
                    DisplayField="Peripheral Vascular Disease"
                },
                new AutoDataComplete
                {
                    DisplayField="Photo Facial Rejuvenation"
                },
                new AutoDataComplete
                {
                    DisplayField="Photoaging"
                },
                new AutoDataComplete
                {
                    DisplayField="Phototherapy"
                },
                new AutoDataComplete
                {
                    DisplayField="Pigmented Lesion"
                },
                new AutoDataComplete
                {
                    DisplayField="Platelet Rich Plasma Injections(PRP)"
                },
                new AutoDataComplete
                {
                    DisplayField="Polymyositis"
                },
                new AutoDataComplete
                {
                    DisplayField="Polyposis Syndromes"
                },
                new AutoDataComplete
                {
                    DisplayField="Preventive Dentistry"
                },
                new AutoDataComplete
                {
                    DisplayField="Preventive Medicine"
                },
                new AutoDataComplete
                {
                    DisplayField="Prosthodontics"
                },
                new AutoDataComplete
                {
                    DisplayField="Psoriasis"
                },
                new AutoDataComplete
                {
                    DisplayField="Psychocutaneous Dermatology"
                },
                new AutoDataComplete
                {
                    DisplayField="Pulmonary Pathology"
                },
                new AutoDataComplete
                {
                    DisplayField="Radiesse and Belotero)"
                },
                new AutoDataComplete
                {
                    DisplayField="Reconstructive Surgery -Knee and Shoulder"
                },
                new AutoDataComplete
                {
                    DisplayField="Reconstructive Surgery/ Cancer"
                },
                new AutoDataComplete
                {
                    DisplayField="Rectal Bleeding"
                },
                new AutoDataComplete
                {
                    DisplayField="Rectal Cancer"
                },
                new AutoDataComplete
                {
                    DisplayField="Rectal Prolapse"
                },
                new AutoDataComplete
                {
                    DisplayField="Responsive Neurostimulation"
                },
                new AutoDataComplete
                {
                    DisplayField="Restorative Dentistry"
                },
                new AutoDataComplete
                {
                    DisplayField="Restylane"
                },
                new AutoDataComplete
                {
                    DisplayField="Restylane Injections"
                },
                new AutoDataComplete
                {
                    DisplayField="Robotic Colon Surgery"
                },
                new AutoDataComplete
                {
                    DisplayField="Root Canal"
                },
                new AutoDataComplete
                {
                    DisplayField="Rosacea"
                },
                new AutoDataComplete
                {
                    DisplayField="Rotator Cuff Injuries"
                },
                new AutoDataComplete
                {
                    DisplayField="Sarcoidosis"
                },
                new AutoDataComplete
                {
                    DisplayField="Scleroderma"
                },
                new AutoDataComplete
                {
                    DisplayField="Sclerotherapy"
                },
                new AutoDataComplete
                {
                    DisplayField="Sclerotherapy for Spider Veins on the Legs"
                },
                new AutoDataComplete
                {
                    DisplayField="Seizure Disorders"
                },
                new AutoDataComplete
                {
                    DisplayField="Sexually Transmitted Diseases"
                },
                new AutoDataComplete
                {
                    DisplayField="Sezary Syndrome"
                },
                new AutoDataComplete
                {
                    DisplayField="Sjogren's Syndrome"
                },
                new AutoDataComplete
                {
                    DisplayField="Skin"
                },
                new AutoDataComplete
                {
                    DisplayField="Skin Cancer"
                },
                new AutoDataComplete
                {
                    DisplayField="Skin Cancer Prevention"
                },
                new AutoDataComplete
                {
                    DisplayField="Skin Cancer Screening"
                },
                new AutoDataComplete
                {
                    DisplayField="Skin Cancer Screenings"
                },
                new AutoDataComplete
                {
                    DisplayField="Skin Cancer Surgery"
                },
                new AutoDataComplete
                {
                    DisplayField="Skin Cancer Treatments"
                },
                new AutoDataComplete
                {
                    DisplayField="Skin Care Consultations"
                },
                new AutoDataComplete
                {
                    DisplayField="Skin Care Education"
                },
                new AutoDataComplete
                {
                    DisplayField="Skin Diseases in Pregnancy"
                },
                new AutoDataComplete
                {
                    DisplayField="Skin Exams"
                },
                new AutoDataComplete
                {
                    DisplayField="Skin Infections"
                },
                new AutoDataComplete
                {
                    DisplayField="Skin Lesions"
                },
                new AutoDataComplete
                {
                    DisplayField="Sleep Apnea"
                },
                new AutoDataComplete
                {
                    DisplayField="Snoring"
                },
                new AutoDataComplete
                {
                    DisplayField="Soft Tissue Tumors"
                },
                new AutoDataComplete
                {
                    DisplayField="Solid Organ Transplant Skin Care"
                },
                new AutoDataComplete
                {
                    DisplayField="Special Needs Adults and Children"
                },
                new AutoDataComplete
                {
                    DisplayField="Sphincter Repair / Incontinence"
                },
                new AutoDataComplete
                {
                    DisplayField="Sphincter Sparing Surgery"
                },
                new AutoDataComplete
                {
                    DisplayField="Spider Vein Treatment"
                },
                new AutoDataComplete
                {
                    DisplayField="Sports Medicine - Adult and Pediatric"
                },
                new AutoDataComplete
                {
                    DisplayField="Surgical Dermatology"
                },
                new AutoDataComplete
                {
                    DisplayField="Surgical Pathology"
                },
                new AutoDataComplete
                {
                    DisplayField="Tattoo Removal"
                },
                new AutoDataComplete
                {
                    DisplayField="Thyroid Disease"
                },
                new AutoDataComplete
                {
                    DisplayField="Thyroid Pathology"
                },
                new AutoDataComplete
                {
                    DisplayField="TMJ"
                },
                new AutoDataComplete
                {
                    DisplayField="Transcranial Magnetic Stimulation"
                },
                new AutoDataComplete
                {
                    DisplayField="Treatment for Sun - Damaged Skin"
                },
                new AutoDataComplete
                {
                    DisplayField="Treatment of Sun Damaged Skin"
                },
                new AutoDataComplete
                {
                    DisplayField="Tropical Infections"
                },
                new AutoDataComplete
                {
                    DisplayField="Tumescent Liposuction"
                },
                new AutoDataComplete
                {
                    DisplayField="Ulcerative Colitis"
                },
                new AutoDataComplete
                {
                    DisplayField="Urologic Cancers"
                },
                new AutoDataComplete
                {
                    DisplayField="Vagus Nerve Stimulation"
                },
                new AutoDataComplete
                {
                    DisplayField="Varicose Veins"
                },
                new AutoDataComplete
                {
                    DisplayField="Vascular Lesions"
                },
                new AutoDataComplete
                {
                    DisplayField="Vasculitis"
                },
                new AutoDataComplete
                {
                    DisplayField="Video EEG"
                },
                new AutoDataComplete
                {
                    DisplayField="Volvulus"
                },
                new AutoDataComplete
                {
                    DisplayField="Vulvar Dermatoses"
                },
                new AutoDataComplete
                {
                    DisplayField="Wellness"
                },
                new AutoDataComplete
                {
                    DisplayField="Will see children"
                },
                new AutoDataComplete
                {
                    DisplayField="Women's Digestive Health"
                },
                new AutoDataComplete
                {
                    DisplayField="Women's Health"
                },
                new AutoDataComplete
                {
                    DisplayField="Women's Skin Health"
                },
                new AutoDataComplete
                {
                    DisplayField="Wound Care"
                }
            };
            // Returned as a fresh list, so the constructor's loop over it sees the entries in the
            // order written above.
            return List;
        }
        /// <summary>
        /// Builds the speciality options bound to DropdownSpeciality. The selected text is copied
        /// into Speciality by BtnSave_Clicked and sent unchanged, so an entry's exact spelling,
        /// including parentheses such as "Critical Care Medicine(Anesthesiology)", is the value the
        /// search uses.
        /// </summary>
        public List<AutoDataComplete> GetSpecialityList()
        {
            // The combo box lists these in the written order. Values such as "Other" and
            // "Unspecified" get no special handling in this class; when picked they are sent like
            // any other speciality.
            List<AutoDataComplete> List = new List<AutoDataComplete>
            {
                new AutoDataComplete
                {
                    // Only DisplayField is filled, and it is the only member read when the
                    // constructor builds the string list for the combo box.
                    DisplayField="Abdominal Surgery"
                },new AutoDataComplete
                {
                    DisplayField="Addiction Medicine"
                },new AutoDataComplete
                {
                    DisplayField="Addiction Psychiatry"
                },new AutoDataComplete
                {
                    DisplayField="Adolescent Medicine (Internal Medicine)"
                },new AutoDataComplete
                {
                    DisplayField="Adolescent Medicine (Pediatrics)"
                },new AutoDataComplete
                {
                    DisplayField="Adult Reconstructive Orthopedics"
                },new AutoDataComplete
                {
                    DisplayField="Aerospace Medicine"
                },new AutoDataComplete
                {
                    DisplayField="Allergy"
                },new AutoDataComplete
                {
                    DisplayField="Allergy and Immunology"
                },new AutoDataComplete
                {
                    DisplayField="Anatomic and Clinical Pathology"
                },new AutoDataComplete
                {
                    DisplayField="Anatomic Pathology"
                },new AutoDataComplete
                {
                    DisplayField="Anesthesiology"
                },new AutoDataComplete
                {
                    DisplayField="Blood Banking/Transfusion Medicine"
                },new AutoDataComplete
                {
                    DisplayField="Cardiothoracic Surgery"
                },new AutoDataComplete
                {
                    DisplayField="Cardiovascular Disease"
                },new AutoDataComplete
                {
                    DisplayField="Chemical Pathology"
                },new AutoDataComplete
                {
                    DisplayField="Child and Adolescent Psychiatry"
                },new AutoDataComplete
                {
                    DisplayField="Child Neurology"
                },new AutoDataComplete
                {
                    DisplayField="Clinical and Laboratory Immunology(Pediatrics)"
                },new AutoDataComplete
                {
                    DisplayField="Clinical and Laboratory DermatologicalImmunology"
                },new AutoDataComplete
                {
                    DisplayField="Clinical and Laboratory Immunology(Allergy and Immunology)"
                },new AutoDataComplete
                {
                    DisplayField="Clinical and Laboratory Immunology(Internal Medicine)"
                },new AutoDataComplete
                {
                    DisplayField="Clinical Biochemical Genetics"
                },new AutoDataComplete
                {
                    DisplayField="Clinical Cardiac Electrophysiology"
                },new AutoDataComplete
                {
                    DisplayField="Clinical Cytogentics"
                },new AutoDataComplete
                {
                    DisplayField="Clinical Genetics"
                },new AutoDataComplete
                {
                    DisplayField="Clinical Molecular Genetics"
                },new AutoDataComplete
                {
                    DisplayField="Clinical Neurophysiology"
                },new AutoDataComplete
                {
                    DisplayField="Clinical Pathology"
                },new AutoDataComplete
                {
                    DisplayField="Clinical Pharmacology"
                },new AutoDataComplete
                {
                    DisplayField="Colon and Rectal Surgery"
                },new AutoDataComplete
                {
                    DisplayField="Critical Care Medicine(Anesthesiology)"
                },new AutoDataComplete
                {
                    DisplayField="Critical Care Medicine(Internal Medicine)"
                },new AutoDataComplete
                {
                    DisplayField="Critical Care Medicine(Neurological Surgery)"
                },new AutoDataComplete
                {
                    DisplayField="Critical Care Medicine(Obstetrics and Gynecology)"
                },new AutoDataComplete
                {
                    DisplayField="Cytopathology"
                },new AutoDataComplete
                {
                    DisplayField="Dermatologic Surgery"
                },new AutoDataComplete
                {
                    DisplayField="Dermatology"
                },new AutoDataComplete
                {
                    DisplayField="Dermatopathology(Pathology)"
                },new AutoDataComplete
                {
                    DisplayField="Diabetes"
                },new AutoDataComplete
                {
                    DisplayField="Diagnostic Radiology"
                },new AutoDataComplete
                {
                    DisplayField="Emergency Medicine"
                },new AutoDataComplete
                {
                    DisplayField="Endocrinology, Diabetes, and Metabolism"
                },new AutoDataComplete
                {
                    DisplayField="Epidemiology"
                },new AutoDataComplete
                {
                    DisplayField="Facial Plastic Surgery"
                },new AutoDataComplete
                {
                    DisplayField="Family Practice"
                },new AutoDataComplete
                {
                    DisplayField="Foot and Ankle Orthopedics"
                },new AutoDataComplete
                {
                    DisplayField="Forensic Pathology"
                },new AutoDataComplete
                {
                    DisplayField="Forensic Psychiatry"
                },new AutoDataComplete
                {
                    DisplayField="Gastroenterology"
                },new AutoDataComplete
                {
                    DisplayField="General Practice"
                },new AutoDataComplete
                {
                    DisplayField="General Preventive Medicine"
                },new AutoDataComplete
                {
                    DisplayField="General Surgery"
                },new AutoDataComplete
                {
                    DisplayField="Geriatric Medicine(Family Practice)"
                },new AutoDataComplete
                {
                    DisplayField="Geriatric Medicine(Internal Medicine)"
                },new AutoDataComplete
                {
                    DisplayField="Geriatric Psychiatry"
                },new AutoDataComplete
                {
                    DisplayField="Gynecological Oncology"
                },new AutoDataComplete
                {
                    DisplayField="Gynecology"
                },new AutoDataComplete
                {
                    DisplayField="Hand Surgery"
                },new AutoDataComplete
                {
                    DisplayField="Head and Neck Surgery"
                },new AutoDataComplete
                {
                    DisplayField="Hematology(Internal Medicine)"
                },new AutoDataComplete
                {
                    DisplayField="Hematology(Pathology)"
                },new AutoDataComplete
                {
                    DisplayField="Hematology/Oncology"
                },new AutoDataComplete
                {
                    DisplayField="Hepatology"
                },new AutoDataComplete
                {
                    DisplayField="Immunology"
                },new AutoDataComplete
                {
                    DisplayField="Immunopathology"
                },new AutoDataComplete
                {
                    DisplayField="Infectious Disease"
                },new AutoDataComplete
                {
                    DisplayField="Internal Medicine"
                },new AutoDataComplete
                {
                    DisplayField="Internal Medicine/Pediatrics"
                },new AutoDataComplete
                {
                    DisplayField="Legal Medicine"
                },new AutoDataComplete
                {
                    DisplayField="Maternal and Fetal Medicine"
                },new AutoDataComplete
                {
                    DisplayField="Maxillofacial Radiology"
                },new AutoDataComplete
                {
                    DisplayField="Medical Genetics"
                },new AutoDataComplete
                {
                    DisplayField="Medical Management"
                },new AutoDataComplete
                {
                    DisplayField="Medical Microbiology"
                },new AutoDataComplete
                {
                    DisplayField="Medical Oncology"
                },new AutoDataComplete
                {
                    DisplayField="Medical Toxicology(Emergency Medicine)"
                },new AutoDataComplete
                {
                    DisplayField="Medical Toxicology(Pediatrics)"
                },new AutoDataComplete
                {
                    DisplayField="Medical Toxicology(Preventive Medicine)"
                },new AutoDataComplete
                {
                    DisplayField="Musculoskeletal Oncology"
                },new AutoDataComplete
                {
                    DisplayField="Neonatal - Perinatal Medicine"
                },new AutoDataComplete
                {
                    DisplayField="Nephrology"
                },new AutoDataComplete
                {
                    DisplayField="Neurological Surgery"
                },new AutoDataComplete
                {
                    DisplayField="Neurology"
                },new AutoDataComplete
                {
                    DisplayField="Neurology / Diagnostic Radiology/Neuroradiology"
                },new AutoDataComplete
                {
                    DisplayField="Neuropathology"
                },new AutoDataComplete
                {
                    DisplayField="Rheumatology"
                },new AutoDataComplete
                {
                    DisplayField="Selective Pathology"
                },new AutoDataComplete
                {
                    DisplayField="Sleep Medicine"
                },new AutoDataComplete
                {
                    DisplayField="Spinal Cord Injury Medicine(Physical Medicine and Rehabilitation)"
                },new AutoDataComplete
                {
                    DisplayField="Sports Medicine(Emergency Medicine)"
                },new AutoDataComplete
                {
                    DisplayField="Sports Medicine(Family Practice)"
                },new AutoDataComplete
                {
                    DisplayField="Sports Medicine(Internal Medicine)"
                },new AutoDataComplete
                {
                    DisplayField="Sports Medicine(Orthopedic Surgery)"
                },
                new AutoDataComplete
                {
                    DisplayField="Neuroradiology"
                },
                new AutoDataComplete
                {
                    DisplayField="Nuclear Medicine"
                },
                new AutoDataComplete
                {
                    DisplayField="Nuclear Radiology NTR Nutrition"
                },
                new AutoDataComplete
                {
                    DisplayField="Obstetrics"
                },
                new AutoDataComplete
                {
                    DisplayField="Obstetrics and Gynecology"
                },
                new AutoDataComplete
                {
                    DisplayField="Occupational Medicine"
                },
                new AutoDataComplete
                {
                    DisplayField="Ophthalomology"
                },
                new AutoDataComplete
                {
                    DisplayField="Orthopedic Surgery"
                },
                new AutoDataComplete
                {
                    DisplayField="Orthopedic Surgery of the Spine"
                },
                new AutoDataComplete
                {
                    DisplayField="Orthopedic Trauma"
                },
                new AutoDataComplete
                {
                    DisplayField="Osteopathic Manipulative Medicine"
                },
                new AutoDataComplete
                {
                    DisplayField="Other"
                },
                new AutoDataComplete
                {
                    DisplayField="Otolaryngology"
                },
                new AutoDataComplete
                {
                    DisplayField="Otology/Neurotology"
                },
                new AutoDataComplete
                {
                    DisplayField="Pain Management(Anesthesiology)"
                },
                new AutoDataComplete
                {
                    DisplayField="Pain Medicine"
                },
                new AutoDataComplete
                {
                    DisplayField="Palliative Medicine"
                },
                new AutoDataComplete
                {
                    DisplayField="Pediatric Allergy"
                },
                new AutoDataComplete
                {
                    DisplayField="Pediatric Cardiology"
                },
                new AutoDataComplete
                {
                    DisplayField="Pediatric Critical Care Medicine"
                },
                new AutoDataComplete
                {
                    DisplayField="Pediatric Emergency Medicine(Emergency Medicine)"
                },
                new AutoDataComplete
                {
                    DisplayField="Pediatric Emergency Medicine(Pediatrics)"
                },new AutoDataComplete
                {
                    DisplayField="Pediatric Endocrinology"
                },
                new AutoDataComplete
                {
                    DisplayField="Pediatric Gastroenterology"
                },
                new AutoDataComplete
                {
                    DisplayField="Pediatric Hematology / Oncology"
                },
                new AutoDataComplete
                {
                    DisplayField="Pediatric Infectious Diseases"
                },
                new AutoDataComplete
                {
                    DisplayField="Pediatric Nephrology"
                },
                new AutoDataComplete
                {
                    DisplayField="Pediatric Ophthalmology"
                },
                new AutoDataComplete
                {
                    DisplayField="Pediatric Orthopedics"
                },
                new AutoDataComplete
                {
                    DisplayField="Pediatric Otolaryngology"
                },
                new AutoDataComplete
                {
                    DisplayField="Pediatric Pathology"
                },
                new AutoDataComplete
                {
                    DisplayField="Pediatric Pulmonology"
                },
                new AutoDataComplete
                {
                    DisplayField="Pediatric Radiology"
                },
                new AutoDataComplete
                {
                    DisplayField="Pediatric Rheumatology"
                },
                new AutoDataComplete
                {
                    DisplayField="Pediatric Surgery(Neurological Surgery)"
                },
                new AutoDataComplete
                {
                    DisplayField="Pediatric Surgery(Surgery)"
                },
                new AutoDataComplete
                {
                    DisplayField="Pediatric Urology"
                },
                new AutoDataComplete
                {
                    DisplayField="Pediatrics"
                },
                new AutoDataComplete
                {
                    DisplayField="Physical Medicine and Rehabilitation"
                },
                new AutoDataComplete
                {
                    DisplayField="Plastic Surgery"
                },
                new AutoDataComplete
                {
                    DisplayField="Proctology"
                },
                new AutoDataComplete
                {
                    DisplayField="Psychiatry"
                },
                new AutoDataComplete
                {
                    DisplayField="Psychoanalysis"
                },
                new AutoDataComplete
                {
                    DisplayField="Public Health and General Preventive Medicine"
                },
                new AutoDataComplete
                {
                    DisplayField="Pulmonary Disease"
                },
                new AutoDataComplete
                {
                    DisplayField="Pulmonary Disease and Critical Care Medicine"
                },
                new AutoDataComplete
                {
                    DisplayField="Radiation Oncology"
                },
                new AutoDataComplete
                {
                    DisplayField="Radioisotopic Pathology"
                },
                new AutoDataComplete
                {
                    DisplayField="Radiological Physics"
                },
                new AutoDataComplete
                {
                    DisplayField="Radiology"
                },
                new AutoDataComplete
                {
                    DisplayField="Reproductive Endocrinology"
                },
                new AutoDataComplete
                {
                    DisplayField="Sports Medicine(Pediatrics)"
                },
                new AutoDataComplete
                {
                    DisplayField="Surgical Critical Care(Surgery)"
                },
                new AutoDataComplete
                {
                    DisplayField="Surgical Oncology"
                },
                new AutoDataComplete
                {
                    DisplayField="Transplant Surgery"
                },
                new AutoDataComplete
                {
                    DisplayField="Trauma Surgery"
                },
                new AutoDataComplete
                {
                    DisplayField="Undersea Medicine"
                },
                new AutoDataComplete
                {
                    DisplayField="Unspecified"
                },
                new AutoDataComplete
                {
                    DisplayField="Urology"
                },
                new AutoDataComplete
                {
                    DisplayField="Vascular and Interventional Radiology"
                },
                new AutoDataComplete
                {
                    DisplayField="Vascular Surgery"
                },
                new AutoDataComplete
                {
                    DisplayField="Nutritionist"
                }
            };
            // Each call returns a newly built list; the constructor calls this once per page
            // instance.
            return List;
        }
        /// <summary>
        /// Sets up the page: loads the XAML controls, creates the shared criteria object, adds the
        /// Close toolbar item, and binds three of the option lists to their combo boxes as plain
        /// strings. After this returns, every handler can rely on both the controls and
        /// _FindADoctor being non-null.
        /// </summary>
        public FindDoctor()
        {
            // Must run first: DropdownGender, DropdownSpeciality, DropdownClinicalInterest and
            // EntryDoctorName are created from the XAML during this call, so moving the
            // data-source assignments above it would dereference null fields.
            InitializeComponent();
            // Creates the single criteria instance that the handlers, BtnSave_Clicked,
            // BtnClear_Clicked and the search method all read and write; each of them accesses its
            // members without a null check.
            _FindADoctor = new FindADoctor();
            // All is set to false here and nothing else in this class changes it, so every request
            // body carries All as false alongside the four criteria.
            _FindADoctor.All = false;
            // The Close item's command awaits Navigation.PopAsync, removing this page from the
            // navigation stack. Priority 1 sets its position among this page's toolbar items.
            ToolbarItem presMenuItem = new ToolbarItem { Text = "Close", Priority = 1, Command = new Command(async () => { await Navigation.PopAsync(); }) };
            // Items in ToolbarItems are shown on the page's toolbar when the page is hosted in a
            // NavigationPage, which the PushAsync and PopAsync calls in this class also rely on.
            this.ToolbarItems.Add(presMenuItem);
            // Gender options are fetched as AutoDataComplete objects and projected to strings
            // below before binding.
            var autodata = GetList();
            // Plain strings are bound instead of the objects so that the combo box's SelectedItem
            // is itself a string; the "as string" casts in BtnSave_Clicked depend on that, and
            // binding the objects would make those casts yield null and drop the selection
            // silently.
            var result = new List<String>();
            // Copies the display text of each entry in order, so the dropdown order matches the
            // written list order.
            foreach (var data in autodata)
            {
                result.Add(data.DisplayField);
            }
            // Binding the string list makes the combo box offer exactly "Male" and "Female", in
            // that order.
            DropdownGender.DataSource = result;
            // Same projection for specialities: objects in, strings out, so
            // DropdownSpeciality.SelectedItem is later a string.
            var autodataSpeciality = GetSpecialityList();
            // Holds the speciality texts in the order GetSpecialityList wrote them.
            var resultSpeciality = new List<string>();
            // One string per speciality entry; no filtering or de-duplication is done, so every
            // written entry appears in the dropdown.
            foreach (var data in autodataSpeciality)
            {
                resultSpeciality.Add(data.DisplayField);
            }
            // After this assignment the speciality box offers every speciality text as a choice.
            DropdownSpeciality.DataSource = resultSpeciality;
            // Same projection for clinical interests, giving DropdownClinicalInterest string
            // items.
            var autodataClinicalInterest = GetClinicalInterestList();
            // Holds the clinical-interest texts in list order.
            var resultClinicalInterest = new List<string>();
            // One string per clinical-interest entry, copied without change.
            foreach (var data in autodataClinicalInterest)
            {
                resultClinicalInterest.Add(data.DisplayField);
            }
            // Binds the clinical-interest strings; this is the last of the three bindings, and the
            // department list is not bound here.
            DropdownClinicalInterest.DataSource = resultClinicalInterest;
        }
        /// <summary>
        /// Resets the form: empties the name entry and the three combo boxes, clears their
        /// selections, focuses the name entry and sets all four criteria to null. The order
        /// matters: the control resets come first and the criteria are nulled last, so whatever the
        /// change handlers write while the controls reset is replaced by null.
        /// </summary>
        private async void BtnClear_Clicked(object sender, EventArgs e)
        {
            // Any exception in the reset is caught and discarded below, which can leave the form
            // partly cleared, with no message to the user.
            try
            {
                // A null Text means BtnSave_Clicked will not copy a name on the next search,
                // because it copies only when Text is non-null, so Name stays null until the user
                // types again.
                EntryDoctorName.Text = null;
                // Sets the gender box text to empty; if DropdownGender_TextChanged fires for this
                // change, it writes "" into Gender, which the null assignment further down then
                // overrides.
                DropdownGender.Text = string.Empty;
                // Same as above for the speciality box; any "" written by its TextChanged handler
                // is overridden by the later null.
                DropdownSpeciality.Text = string.Empty;
                // Same as above for the clinical-interest box and ClinincalInterest.
                DropdownClinicalInterest.Text = string.Empty;
                // Clearing SelectedItem matters because BtnSave_Clicked copies any non-null
                // selection back into the criteria; a leftover selection would undo the clear on
                // the next search.
                DropdownClinicalInterest.SelectedItem = null;
                // Clears the speciality selection for the same reason, so a later search does not
                // resend the old speciality.
                DropdownSpeciality.SelectedItem = null;
                // Clears the gender selection so a later search does not resend the old gender.
                DropdownGender.SelectedItem = null;
                // Puts the cursor in the name entry for a new search; it does not touch the
                // criteria.
                EntryDoctorName.Focus();
                // The criteria are nulled after the control resets so that they end up null
                // whether or not the TextChanged handlers fired in between.
                _FindADoctor.ClinincalInterest = null;
                // With Gender null here, a search run right after clearing has no gender
                // criterion.
                _FindADoctor.Gender = null;
                // Speciality is nulled for the same reason as the other criteria.
                _FindADoctor.Speciality = null;
                // With all four criteria null, pressing search right after clearing makes
                // FindADoctor return null before any request, so nothing is shown.
                _FindADoctor.Name = null;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Runs the search. It first turns each empty criterion into null, returns null with no
        /// request when all four are null, then shows a HUD, posts the serialized criteria, parses
        /// the reply as a list of ProviderInfo and hides the HUD. It returns null when there are no
        /// criteria or when anything throws, and returns an empty list when the server replies with
        /// an empty JSON array; BtnSave_Clicked treats those two outcomes differently.
        /// </summary>
        private async Task<List<ProviderInfo>> FindADoctor()
        {
            // The outer try covers the normalization and the guard; an exception there reaches the
            // outer catch, which dismisses the HUD even if it was never shown, and returns null.
            try
            {
                // Empty text from a combo box reaches the criteria through the TextChanged
                // handlers; turning "" into null makes an emptied box count as no criterion, both
                // for the guard below and in the JSON, where the field is then serialized as null
                // instead of "". A value of only spaces is not equal to "" and is kept.
                if (_FindADoctor.Gender == "")
                {
                    // After this line Gender is either null or a non-empty string.
                    _FindADoctor.Gender = null;
                }
                // Same normalization for Speciality, which gets "" when the user erases the
                // speciality box text.
                if (_FindADoctor.Speciality == "")
                {
                    // After this line Speciality is either null or a non-empty string.
                    _FindADoctor.Speciality = null;
                }
                // Same normalization for ClinincalInterest.
                if (_FindADoctor.ClinincalInterest == "")
                {
                    // After this line ClinincalInterest is either null or a non-empty string.
                    _FindADoctor.ClinincalInterest = null;
                }
                // Name can be "" when the user typed a name and then erased it, since
                // BtnSave_Clicked copies any non-null entry text.
                if (_FindADoctor.Name == "")
                {
                    // After this line all four criteria are either null or non-empty, which is
                    // what the guard below tests.
                    _FindADoctor.Name = null;
                }
                // Searches only when at least one criterion is set. Example: Gender "Male" with
                // the other three "" becomes Gender "Male" and three nulls, so the search
                // proceeds; all four "" become all null, and the method returns here.
                if (_FindADoctor.Name == null && _FindADoctor.Gender == null && _FindADoctor.ClinincalInterest == null && _FindADoctor.Speciality == null)
                {
                    // Returns before the HUD is shown and before any request is made;
                    // BtnSave_Clicked shows nothing for null, so pressing search on an empty form
                    // does nothing visible.
                    return null;
                }
                // The HUD is shown only after the guard, so a click with no criteria never shows
                // it. It is shown with a null message and MaskType.Clear, and every path after
                // this line dismisses it before returning.
                CrossHud.Current.Show(null, -1, MaskType.Clear);
                // The inner try covers serialization, the network call, reading the body and
                // parsing; any failure there is handled by the inner catch.
                try
                {
                    // The whole criteria object is serialized, including All; with Newtonsoft's
                    // default settings, criteria left null are written as JSON null rather than
                    // omitted.
                    String stringData = JsonConvert.SerializeObject(_FindADoctor);
                    // Posts the JSON to the provider search path through the shared client; no
                    // HTTP status check is made here, so the body is read whatever the status.
                    var response = await MyWellness.apiClient.Post("/api/View_FindProvider/FindADoctor", stringData);
                    // Reads the reply body as text; an error reply that is not a JSON array makes
                    // the deserialization below throw, which lands in the inner catch and yields
                    // null.
                    var results = await response.Content.ReadAsStringAsync();
                    // Declared outside the lambda so the background task can assign it and the
                    // code after the await can read it.
                    List<ProviderInfo> result = null;
                    // Parsing runs on a thread-pool thread via Task.Run; when the await resumes on
                    // the UI thread the assigned list is ready. A body of "null" parses to null,
                    // which the caller treats the same as a failure.
                    await Task.Run(() => result = JsonConvert.DeserializeObject<List<ProviderInfo>>(results));
                    // The HUD is hidden before returning on the success path.
                    CrossHud.Current.Dismiss();
                    // The list may be empty; BtnSave_Clicked shows "No record found" in that case.
                    return result;
                }
                catch (Exception)
                {
                    // Any failure while posting or parsing hides the HUD here so the page is not
                    // left blocked.
                    CrossHud.Current.Dismiss();
                    // Returns null, which the caller treats like a click with no criteria: no
                    // navigation and no message, so the user sees no error.
                    return null;
                }
            }
            catch (Exception)
            {
                // Reached for exceptions thrown before or outside the inner try, including by the
                // HUD Show call; Dismiss is called even if the HUD may not be visible.
                CrossHud.Current.Dismiss();
                // Null again means the caller shows nothing.
                return null;
            }
        }
        /// <summary>
        /// Runs when the search button is clicked. It copies any current selections and the name
        /// into the criteria, awaits the search, then opens the result list, shows "No record
        /// found" for an empty list, or does nothing for null. Criteria with no selection keep
        /// whatever the handlers wrote earlier.
        /// </summary>
        private async void BtnSave_Clicked(object sender, EventArgs e)
        {
            // Only a non-null selection is copied. With no selection, Gender keeps the text
            // written by DropdownGender_TextChanged or DropdownGender_SelectItem, so typed text
            // that was never picked is still sent.
            if (DropdownGender.SelectedItem != null)
            {
                // SelectedItem is a string because the constructor bound string lists, so this
                // cast yields the chosen text.
                _FindADoctor.Gender = DropdownGender.SelectedItem as string;
            }
            // Same rule for clinical interest: a selection overrides the typed text, and no
            // selection leaves the typed text in place.
            if (DropdownClinicalInterest.SelectedItem != null)
            {
                // Copies the selected clinical-interest text, which is an exact entry from
                // GetClinicalInterestList.
                _FindADoctor.ClinincalInterest = DropdownClinicalInterest.SelectedItem as string;
            }
            // Example: the user types "Derm" into the speciality box and never picks an item;
            // SelectedItem stays null, so Speciality keeps "Derm" from the TextChanged handler and
            // that partial text is sent.
            if (DropdownSpeciality.SelectedItem != null)
            {
                // A picked speciality replaces any typed text with the exact entry from
                // GetSpecialityList.
                _FindADoctor.Speciality = DropdownSpeciality.SelectedItem as string;
            }
            // Text is null before anything is typed and after BtnClear_Clicked; an erased entry
            // gives "", which is copied and then turned into null by the search method.
            if (EntryDoctorName.Text != null)
            {
                // Name is taken from the entry only here; no handler updates it while the user
                // types.
                _FindADoctor.Name = EntryDoctorName.Text;
            }
            // The await lets the UI thread keep running while the request is in flight, with the
            // HUD covering the page.
            var result = await FindADoctor();
            // Null means either no criteria were set or the search failed; both cases end here
            // with nothing shown.
            if (result != null)
            {
                // A non-null list is checked for entries, since an empty JSON array from the
                // server gives an empty list rather than null.
                if (result.Any())
                {
                    // The results are passed to a new DoctorList page pushed on top of this one.
                    // This page and its criteria stay on the stack, so going back and searching
                    // again reuses the same values.
                    await Navigation.PushAsync(new DoctorList(result));
                }
                else
                {
                    // The alert title falls back to an empty string when the app name is null, so
                    // DisplayAlert always receives a non-null title.
                    await DisplayAlert(MyWellness.AppMode.AppName ?? "", "No record found", "OK");
                }
            }
        }
        /// <summary>
        /// Copies the gender box's current Text into Gender when an item is selected.
        /// BtnSave_Clicked later overwrites Gender with SelectedItem whenever a selection exists,
        /// so the selection decides the value at search time.
        /// </summary>
        private void DropdownGender_SelectItem(object sender, EventArgs e)
        {
            // Writes the displayed text, not SelectedItem; with string items these are the same
            // text once the box shows the pick.
            _FindADoctor.Gender = DropdownGender.Text;
        }

        /// <summary>
        /// Copies the speciality box's current Text into Speciality on selection; BtnSave_Clicked
        /// replaces it with SelectedItem at search time when one is set.
        /// </summary>
        private void DropdownSpeciality_SelectItem(object sender, EventArgs e)
        {
            // Same text-copy as the gender handler, applied to Speciality.
            _FindADoctor.Speciality = DropdownSpeciality.Text;
        }

        /// <summary>
        /// Copies the clinical-interest box's current Text into ClinincalInterest on selection; a
        /// non-null SelectedItem replaces it at search time.
        /// </summary>
        private void DropdownClinicalInterest_SelectItem(object sender, EventArgs e)
        {
            // Same text-copy as the other selection handlers, applied to ClinincalInterest.
            _FindADoctor.ClinincalInterest = DropdownClinicalInterest.Text;
        }

        /// <summary>
        /// Runs on each text change in the gender box and overwrites Gender each time, so the last
        /// keystroke wins. Clearing the box writes "", which the search method later turns into
        /// null.
        /// </summary>
        private void DropdownGender_TextChanged(object sender, TextChangedEventArgs e)
        {
            // This write is what keeps typed but unpicked text in the criteria when
            // BtnSave_Clicked finds no selection.
            _FindADoctor.Gender = DropdownGender.Text;
        }

        /// <summary>
        /// Runs on each text change in the clinical-interest box; erasing the text leaves "" here,
        /// which counts as no criterion after normalization.
        /// </summary>
        private void DropdownClinicalInterest_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Last writer wins: typing after a pick replaces the picked value until another pick
            // or BtnSave_Clicked copies a selection again.
            _FindADoctor.ClinincalInterest = DropdownClinicalInterest.Text;
        }

        /// <summary>
        /// Runs on each text change in the speciality box, keeping Speciality equal to the visible
        /// text between clicks.
        /// </summary>
        private void DropdownSpeciality_TextChanged(object sender, TextChangedEventArgs e)
        {
            // If BtnClear_Clicked's text reset fires this handler, the "" written here is replaced
            // by the null that BtnClear_Clicked assigns afterward.
            _FindADoctor.Speciality = DropdownSpeciality.Text;
        }
    }
}
