using System;
using TormeRo.Core.Model.DataTypes;

namespace TormeRo.Core.Model.Acts
{
    /// <summary>
    /// Care pathway definition
    /// </summary>
    public class CarePathwayDefinition : NonVersionedEntityData
    {
        private TemplateDefinition m_template;

        /// <summary>
        /// Gets or sets the mnemonic
        /// </summary>
        public string Mnemonic { get; set; }

        /// <summary>
        /// Gets or sets the name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the eligibility criteria
        /// </summary>
        public string EligibilityCriteria { get; set; }

        /// <summary>
        /// Gets or sets the enrollment mode
        /// </summary>
        public CarePathwayEnrollmentMode EnrollmentMode { get; set; }

        /// <summary>
        /// Gets or sets the template key
        /// </summary>
        public Guid? TemplateKey { get; set; }

        /// <summary>
        /// Gets or sets the template
        /// </summary>
        public TemplateDefinition Template
        {
            get => m_template;
            set { m_template = value; TemplateKey = value?.Key ?? TemplateKey; }
        }
    }
}
