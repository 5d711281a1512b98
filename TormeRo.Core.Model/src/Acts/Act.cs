using System;
using System.Collections.Generic;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Security;

namespace TormeRo.Core.Model.Acts
{
    /// <summary>
    /// Act
    /// </summary>
    public class Act : VersionedEntityData<Act>
    {
        private TemplateDefinition m_template;
        private Concept m_classConcept;
        private Concept m_moodConcept;
        private Concept m_reasonConcept;
        private Concept m_obsoletionReasonConcept;
        private Concept m_statusConcept;
        private Concept m_typeConcept;

        /// <summary>
        /// Gets or sets the template key
        /// </summary>
        public Guid? TemplateKey { get; set; }

        /// <summary>
        /// Gets or sets the class concept key
        /// </summary>
        public Guid? ClassConceptKey { get; set; }

        /// <summary>
        /// Gets or sets the mood concept key
        /// </summary>
        public Guid? MoodConceptKey { get; set; }

        /// <summary>
        /// Gets or sets the reason concept key
        /// </summary>
        public Guid? ReasonConceptKey { get; set; }

        /// <summary>
        /// Gets or sets the obsoletion reason key
        /// </summary>
        public Guid? ObsoletionReasonKey { get; set; }

        /// <summary>
        /// Gets or sets the status concept key
        /// </summary>
        public Guid? StatusConceptKey { get; set; }

        /// <summary>
        /// Gets or sets the type concept key
        /// </summary>
        public Guid? TypeConceptKey { get; set; }

        /// <summary>
        /// Gets or sets the is negated
        /// </summary>
        public bool IsNegated { get; set; }

        /// <summary>
        /// Gets or sets the template
        /// </summary>
        public TemplateDefinition Template
        {
            get => m_template;
            set { m_template = value; TemplateKey = value?.Key ?? TemplateKey; }
        }

        /// <summary>
        /// Gets or sets the act time
        /// </summary>
        public DateTimeOffset? ActTime { get; set; }

        /// <summary>
        /// Gets or sets the act time as ISO 8601 text
        /// </summary>
        public string ActTimeXml
        {
            get => ToXml(ActTime);
            set => ActTime = FromXml(value);
        }

        /// <summary>
        /// Gets or sets the start time
        /// </summary>
        public DateTimeOffset? StartTime { get; set; }

        /// <summary>
        /// Gets or sets the start time as ISO 8601 text
        /// </summary>
        public string StartTimeXml
        {
            get => ToXml(StartTime);
            set => StartTime = FromXml(value);
        }

        /// <summary>
        /// Gets or sets the stop time
        /// </summary>
        public DateTimeOffset? StopTime { get; set; }

        /// <summary>
        /// Gets or sets the stop time as ISO 8601 text
        /// </summary>
        public string StopTimeXml
        {
            get => ToXml(StopTime);
            set => StopTime = FromXml(value);
        }

        /// <summary>
        /// Gets or sets the class concept
        /// </summary>
        public Concept ClassConcept
        {
            get => m_classConcept;
            set { m_classConcept = value; ClassConceptKey = value?.Key ?? ClassConceptKey; }
        }

        /// <summary>
        /// Gets or sets the mood concept
        /// </summary>
        public Concept MoodConcept
        {
            get => m_moodConcept;
            set { m_moodConcept = value; MoodConceptKey = value?.Key ?? MoodConceptKey; }
        }

        /// <summary>
        /// Gets or sets the reason concept
        /// </summary>
        public Concept ReasonConcept
        {
            get => m_reasonConcept;
            set { m_reasonConcept = value; ReasonConceptKey = value?.Key ?? ReasonConceptKey; }
        }

        /// <summary>
        /// Gets or sets the obsoletion reason concept
        /// </summary>
        public Concept ObsoletionReasonConcept
        {
            get => m_obsoletionReasonConcept;
            set { m_obsoletionReasonConcept = value; ObsoletionReasonKey = value?.Key ?? ObsoletionReasonKey; }
        }

        /// <summary>
        /// Gets or sets the status concept
        /// </summary>
        public Concept StatusConcept
        {
            get => m_statusConcept;
            set { m_statusConcept = value; StatusConceptKey = value?.Key ?? StatusConceptKey; }
        }

        /// <summary>
        /// Gets or sets the type concept
        /// </summary>
        public Concept TypeConcept
        {
            get => m_typeConcept;
            set { m_typeConcept = value; TypeConceptKey = value?.Key ?? TypeConceptKey; }
        }

        /// <summary>
        /// Gets or sets the identifiers
        /// </summary>
        public List<ActIdentifier> Identifiers { get; set; }

        /// <summary>
        /// Gets or sets the relationships
        /// </summary>
        public List<ActRelationship> Relationships { get; set; }

        /// <summary>
        /// Gets or sets the policies
        /// </summary>
        public List<SecurityPolicyInstance> Policies { get; set; }

        /// <summary>
        /// Gets or sets the extensions
        /// </summary>
        public List<ActExtension> Extensions { get; set; }

        /// <summary>
        /// Gets or sets the notes
        /// </summary>
        public List<ActNote> Notes { get; set; }

        /// <summary>
        /// Gets or sets the tags
        /// </summary>
        public List<ActTag> Tags { get; set; }

        /// <summary>
        /// Gets or sets the protocols
        /// </summary>
        public List<ActProtocol> Protocols { get; set; }

        /// <summary>
        /// Gets or sets the participations
        /// </summary>
        public List<ActParticipation> Participations { get; set; }

        /// <summary>
        /// Gets or sets the geo tag
        /// </summary>
        public GeoTag GeoTag { get; set; }
    }
}
