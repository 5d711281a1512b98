using System;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Interfaces;

namespace TormeRo.Core.Model
{
    /// <summary>
    /// Any object of the model that is identified by a key
    /// </summary>
    public abstract class IdentifiedData : IAnnotatedResource
    {
        /// <summary>
        /// Gets or sets the key of the object
        /// </summary>
        public Guid? Key { get; set; }

        /// <summary>
        /// Gets or sets the operation a batch asks for this object
        /// </summary>
        public BatchOperationType BatchOperation { get; set; }

        /// <summary>
        /// Gets the latest of the times the object records
        /// </summary>
        public virtual DateTimeOffset ModifiedOn => default(DateTimeOffset);
    }
}
