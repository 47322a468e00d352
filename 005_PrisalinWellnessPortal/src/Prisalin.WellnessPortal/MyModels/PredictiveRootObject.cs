using System.Collections.Generic;

namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// Predictive class
    /// </Detail>
    public class Predictive
    {
        /// <Detail>
        /// Updated Date property
        /// </Detail>
        public string updated_date { get; set; }
        /// <Detail>
        /// Predictive text
        /// </Detail>
        public List<string> predictive_text { get; set; }
    }
    
    /// <Detail>
    /// Regionclass
    /// </Detail>
    public class Region
    {
        /// <Detail>
        /// Region ID property
        /// </Detail>
        public string region_id { get; set; }

        /// <Detail>
        /// Region Name property
        /// </Detail>
        public string region_name { get; set; }
    }
    
    /// <Detail>
    /// Travel History Class
    /// </Detail>
    public class TravelHistory
    {
        /// <Detail>
        /// Region list property
        /// </Detail>
        public List<Region> region { get; set; }
    }
    
    /// <Detail>
    /// Regions2 class
    /// </Detail>
    public class Regions2
    {
        /// <Detail>
        /// Travel History property
        /// </Detail>
        public TravelHistory travel_history { get; set; }
    }
    
    /// <Detail>
    /// Regions class
    /// </Detail>
    public class Regions
    {

    }
    
    /// <Detail>
    /// Pregnancy class
    /// </Detail>
    public class Pregnancy
    {
        /// <Detail>
        /// Pregnancy ID property
        /// </Detail>
        public string pregnancy_id { get; set; }

        /// <Detail>
        /// PregnancyName property
        /// </Detail>
        public string pregnancy_name { get; set; }
    }
    
    /// <Detail>
    /// Pregnancies class
    /// </Detail>
    public class Pregnancies
    {
        /// <Detail>
        /// Pregnancy list
        /// </Detail>
        public List<Pregnancy> pregnancy { get; set; }
    }
    
    /// <Detail>
    /// Pregnencies class
    /// </Detail>
    public class Pregnencies
    {
        /// <Detail>
        /// Pregnancies property
        /// </Detail>
        public Pregnancies pregnancies { get; set; }
    }
    
    /// <Detail>
    /// Predictive Root Object
    /// </Detail>
    public class PredictiveRootObject
    {
        /// <Detail>
        /// Predictive property
        /// </Detail>
        public Predictive predictive { get; set; }
        /// <Detail>
        /// Regions property
        /// </Detail>
        public Regions regions { get; set; }

        /// <Detail>
        /// Pregnencies property
        /// </Detail>
        public Pregnencies pregnencies { get; set; }
    }
}
