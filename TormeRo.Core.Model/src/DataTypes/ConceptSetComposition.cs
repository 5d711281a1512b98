using System;

namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// Concept set composition
    /// </summary>
    public class ConceptSetComposition : Association<ConceptSet>
    {
        private ConceptSet m_target;

        /// <summary>
        /// Gets or sets the operation
        /// </summary>
        public ConceptSetCompositionOperation Operation { get; set; }

        /// <summary>
        /// Gets or sets the target key
        /// </summary>
        public Guid? TargetKey { get; set; }

        /// <summary>
        /// Gets or sets the target
        /// </summary>
        public ConceptSet Target
        {
            get => m_target;
            set { m_target = value; TargetKey = value?.Key ?? TargetKey; }
        }
    }
}
