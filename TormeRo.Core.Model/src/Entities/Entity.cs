using System;
using System.Collections.Generic;
using TormeRo.Core.Model.Acts;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Security;

namespace TormeRo.Core.Model.Entities
{
    /// <summary>
    /// Entity
    /// </summary>
    public class Entity : VersionedEntityData<Entity>
    {
        private Concept m_classConcept;
        private Act m_creationAct;
        private Concept m_determinerConcept;
        private Concept m_statusConcept;
        private TemplateDefinition m_template;
        private Concept m_typeConcept;

        /// <summary>
        /// Gets or sets the class concept key
        /// </summary>
        public Guid? ClassConceptKey { get; set; }

        /// <summary>
        /// Gets or sets the creation act key
        /// </summary>
        public Guid? CreationActKey { get; set; }

        /// <summary>
        /// Gets or sets the determiner concept key
        /// </summary>
        public Guid? DeterminerConceptKey { get; set; }

        /// <summary>
        /// Gets or sets the status concept key
        /// </summary>
        public Guid? StatusConceptKey { get; set; }

        /// <summary>
        /// Gets or sets the template key
        /// </summary>
        public Guid? TemplateKey { get; set; }

        /// <summary>
        /// Gets or sets the type concept key
        /// </summary>
        public Guid? TypeConceptKey { get; set; }

        /// <summary>
        /// Gets or sets the addresses
        /// </summary>
        public List<EntityAddress> Addresses { get; set; }

        /// <summary>
        /// Gets or sets the class concept
        /// </summary>
        public Concept ClassConcept
        {
            get => m_classConcept;
            set { m_classConcept = value; ClassConceptKey = value?.Key ?? ClassConceptKey; }
        }

        /// <summary>
        /// Gets or sets the creation act
        /// </summary>
        public Act CreationAct
        {
            get => m_creationAct;
            set { m_creationAct = value; CreationActKey = value?.Key ?? CreationActKey; }
        }

        /// <summary>
        /// Gets or sets the determiner concept
        /// </summary>
        public Concept DeterminerConcept
        {
            get => m_determinerConcept;
            set { m_determinerConcept = value; DeterminerConceptKey = value?.Key ?? DeterminerConceptKey; }
        }

        /// <summary>
        /// Gets or sets the extensions
        /// </summary>
        public List<EntityExtension> Extensions { get; set; }

        /// <summary>
        /// Gets or sets the identifiers
        /// </summary>
        public List<EntityIdentifier> Identifiers { get; set; }

        /// <summary>
        /// Gets or sets the names
        /// </summary>
        public List<EntityName> Names { get; set; }

        /// <summary>
        /// Gets or sets the notes
        /// </summary>
        public List<EntityNote> Notes { get; set; }

        /// <summary>
        /// Gets or sets the participations
        /// </summary>
        public List<ActParticipation> Participations { get; set; }

        /// <summary>
        /// Gets or sets the relationships
        /// </summary>
        public List<EntityRelationship> Relationships { get; set; }

        /// <summary>
        /// Gets or sets the status concept
        /// </summary>
        public Concept StatusConcept
        {
            get => m_statusConcept;
            set { m_statusConcept = value; StatusConceptKey = value?.Key ?? StatusConceptKey; }
        }

        /// <summary>
        /// Gets or sets the tags
        /// </summary>
        public List<EntityTag> Tags { get; set; }

        /// <summary>
        /// Gets or sets the telecoms
        /// </summary>
        public List<EntityTelecomAddress> Telecoms { get; set; }

        /// <summary>
        /// Gets or sets the template
        /// </summary>
        public TemplateDefinition Template
        {
            get => m_template;
            set { m_template = value; TemplateKey = value?.Key ?? TemplateKey; }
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
        /// Gets or sets the policies
        /// </summary>
        public List<SecurityPolicyInstance> Policies { get; set; }

        /// <summary>
        /// Gets or sets the geo tag
        /// </summary>
        public GeoTag GeoTag { get; set; }
    }
}
