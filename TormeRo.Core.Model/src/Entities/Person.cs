using System;
using System.Collections.Generic;
using TormeRo.Core.Model.DataTypes;

namespace TormeRo.Core.Model.Entities
{
    /// <summary>
    /// Person
    /// </summary>
    public class Person : Entity
    {
        private Concept m_genderConcept;
        private Concept m_occupation;
        private Concept m_maritalStatus;
        private Concept m_vipStatus;
        private Concept m_nationality;

        /// <summary>
        /// Gets or sets the gender concept key
        /// </summary>
        public Guid? GenderConceptKey { get; set; }

        /// <summary>
        /// Gets or sets the occupation key
        /// </summary>
        public Guid? OccupationKey { get; set; }

        /// <summary>
        /// Gets or sets the marital status key
        /// </summary>
        public Guid? MaritalStatusKey { get; set; }

        /// <summary>
        /// Gets or sets the vip status key
        /// </summary>
        public Guid? VipStatusKey { get; set; }

        /// <summary>
        /// Gets or sets the nationality key
        /// </summary>
        public Guid? NationalityKey { get; set; }

        /// <summary>
        /// Gets or sets the date of birth precision
        /// </summary>
        public DatePrecision? DateOfBirthPrecision { get; set; }

        /// <summary>
        /// Gets or sets the gender concept
        /// </summary>
        public Concept GenderConcept
        {
            get => m_genderConcept;
            set { m_genderConcept = value; GenderConceptKey = value?.Key ?? GenderConceptKey; }
        }

        /// <summary>
        /// Gets or sets the date of birth
        /// </summary>
        public DateTime? DateOfBirth { get; set; }

        /// <summary>
        /// Gets or sets the date of birth as ISO 8601 text
        /// </summary>
        public string DateOfBirthXml
        {
            get => ToXml(DateOfBirth);
            set => DateOfBirth = FromXmlDate(value);
        }

        /// <summary>
        /// Gets or sets the language communication
        /// </summary>
        public List<PersonLanguageCommunication> LanguageCommunication { get; set; }

        /// <summary>
        /// Gets or sets the occupation
        /// </summary>
        public Concept Occupation
        {
            get => m_occupation;
            set { m_occupation = value; OccupationKey = value?.Key ?? OccupationKey; }
        }

        /// <summary>
        /// Gets or sets the marital status
        /// </summary>
        public Concept MaritalStatus
        {
            get => m_maritalStatus;
            set { m_maritalStatus = value; MaritalStatusKey = value?.Key ?? MaritalStatusKey; }
        }

        /// <summary>
        /// Gets or sets the deceased date
        /// </summary>
        public DateTime? DeceasedDate { get; set; }

        /// <summary>
        /// Gets or sets the deceased date as ISO 8601 text
        /// </summary>
        public string DeceasedDateXml
        {
            get => ToXml(DeceasedDate);
            set => DeceasedDate = FromXmlDate(value);
        }

        /// <summary>
        /// Gets or sets the deceased date precision
        /// </summary>
        public DatePrecision? DeceasedDatePrecision { get; set; }

        /// <summary>
        /// Gets or sets the vip status
        /// </summary>
        public Concept VipStatus
        {
            get => m_vipStatus;
            set { m_vipStatus = value; VipStatusKey = value?.Key ?? VipStatusKey; }
        }

        /// <summary>
        /// Gets or sets the nationality
        /// </summary>
        public Concept Nationality
        {
            get => m_nationality;
            set { m_nationality = value; NationalityKey = value?.Key ?? NationalityKey; }
        }
    }
}
