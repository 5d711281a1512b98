using System;
using TormeRo.Core.Model.DataTypes;

namespace TormeRo.Core.Model.Entities
{
    /// <summary>
    /// Entity relationship
    /// </summary>
    public class EntityRelationship : Association<Entity>
    {
        private Entity m_holder;
        private Concept m_relationshipType;
        private Concept m_relationshipRole;
        private Concept m_classification;
        private Entity m_targetEntity;

        /// <summary>
        /// Gets or sets the holder
        /// </summary>
        public Entity Holder
        {
            get => m_holder;
            set { m_holder = value; HolderKey = value?.Key ?? HolderKey; }
        }

        /// <summary>
        /// Gets or sets the external key
        /// </summary>
        public string ExternalKey { get; set; }

        /// <summary>
        /// Gets or sets the holder key
        /// </summary>
        public Guid? HolderKey { get; set; }

        /// <summary>
        /// Gets or sets the negation indicator
        /// </summary>
        public bool? NegationIndicator { get; set; }

        /// <summary>
        /// Gets or sets the strength
        /// </summary>
        public double? Strength { get; set; }

        /// <summary>
        /// Gets or sets the quantity
        /// </summary>
        public int? Quantity { get; set; }

        /// <summary>
        /// Gets or sets the relationship type
        /// </summary>
        public Concept RelationshipType
        {
            get => m_relationshipType;
            set { m_relationshipType = value; RelationshipTypeKey = value?.Key ?? RelationshipTypeKey; }
        }

        /// <summary>
        /// Gets or sets the relationship type key
        /// </summary>
        public Guid? RelationshipTypeKey { get; set; }

        /// <summary>
        /// Gets or sets the relationship role
        /// </summary>
        public Concept RelationshipRole
        {
            get => m_relationshipRole;
            set { m_relationshipRole = value; RelationshipRoleKey = value?.Key ?? RelationshipRoleKey; }
        }

        /// <summary>
        /// Gets or sets the relationship role key
        /// </summary>
        public Guid? RelationshipRoleKey { get; set; }

        /// <summary>
        /// Gets or sets the classification
        /// </summary>
        public Concept Classification
        {
            get => m_classification;
            set { m_classification = value; ClassificationKey = value?.Key ?? ClassificationKey; }
        }

        /// <summary>
        /// Gets or sets the classification key
        /// </summary>
        public Guid? ClassificationKey { get; set; }

        /// <summary>
        /// Gets or sets the target entity
        /// </summary>
        public Entity TargetEntity
        {
            get => m_targetEntity;
            set { m_targetEntity = value; TargetEntityKey = value?.Key ?? TargetEntityKey; }
        }

        /// <summary>
        /// Gets or sets the target entity key
        /// </summary>
        public Guid? TargetEntityKey { get; set; }
    }
}
