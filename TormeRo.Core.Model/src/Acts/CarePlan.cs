using System;

namespace TormeRo.Core.Model.Acts
{
    /// <summary>
    /// Care plan
    /// </summary>
    public class CarePlan : Act
    {
        private CarePathwayDefinition m_carePathway;

        /// <summary>
        /// Gets or sets the title
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the care pathway key
        /// </summary>
        public Guid? CarePathwayKey { get; set; }

        /// <summary>
        /// Gets or sets the care pathway
        /// </summary>
        public CarePathwayDefinition CarePathway
        {
            get => m_carePathway;
            set { m_carePathway = value; CarePathwayKey = value?.Key ?? CarePathwayKey; }
        }
    }
}
