using System;

namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// Concept reference term
    /// </summary>
    public class ConceptReferenceTerm : Association<Concept>
    {
        private ReferenceTerm m_referenceTerm;
        private ConceptRelationshipType m_relationshipType;

        /// <summary>
        /// Gets or sets the reference term
        /// </summary>
        public ReferenceTerm ReferenceTerm
        {
            get => m_referenceTerm;
            set { m_referenceTerm = value; ReferenceTermKey = value?.Key ?? ReferenceTermKey; }
        }

        /// <summary>
        /// Gets or sets the reference term key
        /// </summary>
        public Guid? ReferenceTermKey { get; set; }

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
