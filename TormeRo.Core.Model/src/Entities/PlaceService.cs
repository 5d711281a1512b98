using System;
using TormeRo.Core.Model.DataTypes;

namespace TormeRo.Core.Model.Entities
{
    /// <summary>
    /// Place service
    /// </summary>
    public class PlaceService : Association<Entity>
    {
        private Concept m_serviceConcept;

        /// <summary>
        /// Gets or sets the service concept
        /// </summary>
        public Concept ServiceConcept
        {
            get => m_serviceConcept;
            set { m_serviceConcept = value; ServiceConceptKey = value?.Key ?? ServiceConceptKey; }
        }

        /// <summary>
        /// Gets or sets the external key
        /// </summary>
        public string ExternalKey { get; set; }

        /// <summary>
        /// Gets or sets the service concept key
        /// </summary>
        public Guid? ServiceConceptKey { get; set; }

        /// <summary>
        /// Gets or sets the service schedule
        /// </summary>
        public string ServiceSchedule { get; set; }
    }
}
