using System;
using System.Collections.Generic;

namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// Concept
    /// </summary>
    public class Concept : VersionedEntityData<Concept>
    {
        private Concept m_statusConcept;
        private ConceptClass m_class;

        /// <summary>
        /// Gets or sets the mnemonic
        /// </summary>
        public string Mnemonic { get; set; }

        /// <summary>
        /// Gets or sets the status concept key
        /// </summary>
        public Guid? StatusConceptKey { get; set; }

        /// <summary>
        /// Gets or sets the status concept
        /// </summary>
        public Concept StatusConcept
        {
            get => m_statusConcept;
            set { m_statusConcept = value; StatusConceptKey = value?.Key ?? StatusConceptKey; }
        }

        /// <summary>
        /// Gets or sets the relationships
        /// </summary>
        public List<ConceptRelationship> Relationships { get; set; }

        /// <summary>
        /// Gets or sets the class key
        /// </summary>
        public Guid? ClassKey { get; set; }

        /// <summary>
        /// Gets or sets the class
        /// </summary>
        public ConceptClass Class
        {
            get => m_class;
            set { m_class = value; ClassKey = value?.Key ?? ClassKey; }
        }

        /// <summary>
        /// Gets or sets the reference terms
        /// </summary>
        public List<ConceptReferenceTerm> ReferenceTerms { get; set; }

        /// <summary>
        /// Gets or sets the concept names
        /// </summary>
        public List<ConceptName> ConceptNames { get; set; }

        /// <summary>
        /// Gets or sets the concept sets xml
        /// </summary>
        public List<Guid> ConceptSetsXml { get; set; }

        /// <summary>
        /// Gets or sets the concept sets
        /// </summary>
        public List<ConceptSet> ConceptSets { get; set; }

        /// <summary>
        /// Gets or sets the tags
        /// </summary>
        public List<ConceptTag> Tags { get; set; }

        /// <summary>
        /// Gets or sets the extensions
        /// </summary>
        public List<ConceptExtension> Extensions { get; set; }
    }
}
