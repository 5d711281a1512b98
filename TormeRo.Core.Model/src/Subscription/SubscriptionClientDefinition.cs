namespace TormeRo.Core.Model.Subscription
{
    /// <summary>
    /// How one kind of client takes a subscription
    /// </summary>
    public class SubscriptionClientDefinition
    {
        /// <summary>
        /// Gets or sets the name of the definition
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the name of the type of resource the client takes
        /// </summary>
        public string Resource { get; set; }
    }
}
