using System;
using System.Collections.Generic;

namespace TormeRo.Core.Model.Subscription
{
    /// <summary>
    /// Subscription definition
    /// </summary>
    public class SubscriptionDefinition : IdentifiedData
    {
        /// <summary>
        /// Gets or sets the uuid
        /// </summary>
        public Guid Uuid { get; set; }

        /// <summary>
        /// Gets or sets the name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the order
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// Gets or sets the client definitions
        /// </summary>
        public List<SubscriptionClientDefinition> ClientDefinitions { get; set; }
    }
}
