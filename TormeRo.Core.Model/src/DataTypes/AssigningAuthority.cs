using System;
using TormeRo.Core.Model.Security;
using TormeRo.Core.Model.Interfaces;

namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// Assigning authority
    /// </summary>
    public class AssigningAuthority : BaseEntityData, ISimpleAssociation
    {
        private SecurityApplication m_assigningApplication;
        private IdentityDomain m_sourceEntity;

        /// <summary>
        /// Gets or sets the assigning application key
        /// </summary>
        public Guid? AssigningApplicationKey { get; set; }

        /// <summary>
        /// Gets or sets the assigning application
        /// </summary>
        public SecurityApplication AssigningApplication
        {
            get => m_assigningApplication;
            set { m_assigningApplication = value; AssigningApplicationKey = value?.Key ?? AssigningApplicationKey; }
        }

        /// <summary>
        /// Gets or sets the reliability
        /// </summary>
        public IdentifierReliability Reliability { get; set; }

        /// <summary>
        /// Gets or sets the source entity key
        /// </summary>
        public Guid? SourceEntityKey { get; set; }

        /// <summary>
        /// Gets or sets the source entity
        /// </summary>
        public IdentityDomain SourceEntity
        {
            get => m_sourceEntity;
            set { m_sourceEntity = value; SourceEntityKey = value?.Key ?? SourceEntityKey; }
        }
    }
}
