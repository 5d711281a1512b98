using System;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Entities;

namespace TormeRo.Core.Model.Acts
{
    /// <summary>
    /// Act participation
    /// </summary>
    public class ActParticipation : Association<Act>
    {
        private Concept m_classification;
        private Entity m_playerEntity;
        private Concept m_participationRole;
        private Act m_act;

        /// <summary>
        /// Gets or sets the classification
        /// </summary>
        public Concept Classification
        {
            get => m_classification;
            set { m_classification = value; ClassificationKey = value?.Key ?? ClassificationKey; }
        }

        /// <summary>
        /// Gets or sets the external key
        /// </summary>
        public string ExternalKey { get; set; }

        /// <summary>
        /// Gets or sets the classification key
        /// </summary>
        public Guid? ClassificationKey { get; set; }

        /// <summary>
        /// Gets or sets the player entity key
        /// </summary>
        public Guid? PlayerEntityKey { get; set; }

        /// <summary>
        /// Gets or sets the participation role key
        /// </summary>
        public Guid? ParticipationRoleKey { get; set; }

        /// <summary>
        /// Gets or sets the player entity
        /// </summary>
        public Entity PlayerEntity
        {
            get => m_playerEntity;
            set { m_playerEntity = value; PlayerEntityKey = value?.Key ?? PlayerEntityKey; }
        }

        /// <summary>
        /// Gets or sets the participation role
        /// </summary>
        public Concept ParticipationRole
        {
            get => m_participationRole;
            set { m_participationRole = value; ParticipationRoleKey = value?.Key ?? ParticipationRoleKey; }
        }

        /// <summary>
        /// Gets or sets the act key
        /// </summary>
        public Guid? ActKey { get; set; }

        /// <summary>
        /// Gets or sets the act
        /// </summary>
        public Act Act
        {
            get => m_act;
            set { m_act = value; ActKey = value?.Key ?? ActKey; }
        }

        /// <summary>
        /// Gets or sets the quantity
        /// </summary>
        public int? Quantity { get; set; }
    }
}
