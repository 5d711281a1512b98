using System;
using System.Collections.Generic;

namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// Reference term
    /// </summary>
    public class ReferenceTerm : NonVersionedEntityData
    {
        private CodeSystem m_codeSystem;

        /// <summary>
        /// Gets or sets the mnemonic
        /// </summary>
        public string Mnemonic { get; set; }

        /// <summary>
        /// Gets or sets the code system
        /// </summary>
        public CodeSystem CodeSystem
        {
            get => m_codeSystem;
            set { m_codeSystem = value; CodeSystemKey = value?.Key ?? CodeSystemKey; }
        }

        /// <summary>
        /// Gets or sets the code system key
        /// </summary>
        public Guid? CodeSystemKey { get; set; }

        /// <summary>
        /// Gets or sets the display names
        /// </summary>
        public List<ReferenceTermName> DisplayNames { get; set; }
    }
}
