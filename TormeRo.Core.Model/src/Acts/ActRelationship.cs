using System;
using TormeRo.Core.Model.DataTypes;

namespace TormeRo.Core.Model.Acts
{
    /// <summary>
    /// Act relationship
    /// </summary>
    public class ActRelationship : Association<Act>
    {
        private Concept m_classification;
        private Act m_targetAct;
        private Concept m_relationshipType;

        /// <summary>
        /// Gets or sets the classification
        /// </summary>
        public Concept Classification
        {
            get => m_classification;
            set { m_classification = value; ClassificationKey = value?.Key ?? ClassificationKey; }
        }

        /// <summary>
        /// Gets or sets the negation indicator
        /// </summary>
        public bool? NegationIndicator { get; set; }

        /// <summary>
        /// Gets or sets the external key
        /// </summary>
        public string ExternalKey { get; set; }

        /// <summary>
        /// Gets or sets the classification key
        /// </summary>
        public Guid? ClassificationKey { get; set; }

        /// <summary>
        /// Gets or sets the target act key
        /// </summary>
        public Guid? TargetActKey { get; set; }

        /// <summary>
        /// Gets or sets the target act
        /// </summary>
        public Act TargetAct
        {
            get => m_targetAct;
            set { m_targetAct = value; TargetActKey = value?.Key ?? TargetActKey; }
        }

        /// <summary>
        /// Gets or sets the relationship type key
        /// </summary>
        public Guid? RelationshipTypeKey { get; set; }

        /// <summary>
        /// Gets or sets the relationship type
        /// </summary>
        public Concept RelationshipType
        {
            get => m_relationshipType;
            set { m_relationshipType = value; RelationshipTypeKey = value?.Key ?? RelationshipTypeKey; }
        }

        /// <summary>
        /// Gets or sets the sequence
        /// </summary>
        public long? Sequence { get; set; }
    }
}
