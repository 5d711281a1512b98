using System;

namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// Relationship validation rule
    /// </summary>
    public class RelationshipValidationRule : BaseEntityData
    {
        private Concept m_sourceClass;
        private Concept m_targetClass;
        private Concept m_relationshipType;

        /// <summary>
        /// Gets or sets the source class key
        /// </summary>
        public Guid? SourceClassKey { get; set; }

        /// <summary>
        /// Gets or sets the source class
        /// </summary>
        public Concept SourceClass
        {
            get => m_sourceClass;
            set { m_sourceClass = value; SourceClassKey = value?.Key ?? SourceClassKey; }
        }

        /// <summary>
        /// Gets or sets the target class key
        /// </summary>
        public Guid? TargetClassKey { get; set; }

        /// <summary>
        /// Gets or sets the target class
        /// </summary>
        public Concept TargetClass
        {
            get => m_targetClass;
            set { m_targetClass = value; TargetClassKey = value?.Key ?? TargetClassKey; }
        }

        /// <summary>
        /// Gets or sets the relationship type key
        /// </summary>
        public Guid RelationshipTypeKey { get; set; }

        /// <summary>
        /// Gets or sets the relationship type
        /// </summary>
        public Concept RelationshipType
        {
            get => m_relationshipType;
            set { m_relationshipType = value; RelationshipTypeKey = value?.Key ?? RelationshipTypeKey; }
        }

        /// <summary>
        /// Gets or sets the applies to xml
        /// </summary>
        public string AppliesToXml { get; set; }

        /// <summary>
        /// Gets or sets the description
        /// </summary>
        public string Description { get; set; }
    }
}
