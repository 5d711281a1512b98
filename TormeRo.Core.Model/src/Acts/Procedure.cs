using System;
using TormeRo.Core.Model.DataTypes;

namespace TormeRo.Core.Model.Acts
{
    /// <summary>
    /// Procedure
    /// </summary>
    public class Procedure : Act
    {
        private Concept m_method;
        private Concept m_approachSite;
        private Concept m_targetSite;

        /// <summary>
        /// Gets or sets the method key
        /// </summary>
        public Guid? MethodKey { get; set; }

        /// <summary>
        /// Gets or sets the approach site key
        /// </summary>
        public Guid? ApproachSiteKey { get; set; }

        /// <summary>
        /// Gets or sets the target site key
        /// </summary>
        public Guid? TargetSiteKey { get; set; }

        /// <summary>
        /// Gets or sets the method
        /// </summary>
        public Concept Method
        {
            get => m_method;
            set { m_method = value; MethodKey = value?.Key ?? MethodKey; }
        }

        /// <summary>
        /// Gets or sets the approach site
        /// </summary>
        public Concept ApproachSite
        {
            get => m_approachSite;
            set { m_approachSite = value; ApproachSiteKey = value?.Key ?? ApproachSiteKey; }
        }

        /// <summary>
        /// Gets or sets the target site
        /// </summary>
        public Concept TargetSite
        {
            get => m_targetSite;
            set { m_targetSite = value; TargetSiteKey = value?.Key ?? TargetSiteKey; }
        }
    }
}
