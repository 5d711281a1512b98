using System;

namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// Concept relationship
    /// </summary>
    public class ConceptRelationship : Association<Concept>
    {
        private Concept m_targetConcept;
        private ConceptRelationshipType m_relationshipType;

        /// <summary>
        /// Gets or sets the target concept key
        /// </summary>
        public Guid? TargetConceptKey { get; set; }

        /// <summary>
        /// Gets or sets the target concept
        /// </summary>
        public Concept TargetConcept
        {
            get => m_targetConcept;
            set { m_targetConcept = value; TargetConceptKey = value?.Key ?? TargetConceptKey; }
        }

        /// <summary>
        /// Gets or sets the relationship type key
        /// </summary>
        public Guid? RelationshipTypeKey { get; set; }

        /// <summary>
        /// Gets or sets the relationship type
        /// </summary>
        public ConceptRelationshipType RelationshipType
        {
            get => m_relationshipType;
            set { m_relationshipType = value; RelationshipTypeKey = value?.Key ?? RelationshipTypeKey; }
        }
    }
}
