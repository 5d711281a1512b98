using System;
using System.Collections.Generic;
using TormeRo.Core.Model.DataTypes;

namespace TormeRo.Core.Model.Acts
{
    /// <summary>
    /// Patient encounter
    /// </summary>
    public class PatientEncounter : Act
    {
        private Concept m_dischargeDisposition;
        private Concept m_admissionSourceType;

        /// <summary>
        /// Gets or sets the discharge disposition key
        /// </summary>
        public Guid? DischargeDispositionKey { get; set; }

        /// <summary>
        /// Gets or sets the admission source type key
        /// </summary>
        public Guid? AdmissionSourceTypeKey { get; set; }

        /// <summary>
        /// Gets or sets the discharge disposition
        /// </summary>
        public Concept DischargeDisposition
        {
            get => m_dischargeDisposition;
            set { m_dischargeDisposition = value; DischargeDispositionKey = value?.Key ?? DischargeDispositionKey; }
        }

        /// <summary>
        /// Gets or sets the admission source type
        /// </summary>
        public Concept AdmissionSourceType
        {
            get => m_admissionSourceType;
            set { m_admissionSourceType = value; AdmissionSourceTypeKey = value?.Key ?? AdmissionSourceTypeKey; }
        }

        /// <summary>
        /// Gets or sets the special arrangements
        /// </summary>
        public List<PatientEncounterArrangement> SpecialArrangements { get; set; }
    }
}
