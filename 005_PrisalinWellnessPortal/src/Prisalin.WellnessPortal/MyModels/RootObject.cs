using System;
using System.Collections.Generic;

namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// Root Object Class
    /// </Detail>
    public class RootObject
    {
        /// <Detail>
        /// Value class list property
        /// </Detail>
        public List<Values> value { get; set; }


    }
}
