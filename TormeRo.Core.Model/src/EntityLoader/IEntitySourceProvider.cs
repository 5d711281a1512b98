using System;
using System.Collections.Generic;

namespace TormeRo.Core.Model.EntityLoader
{
    /// <summary>
    /// The host's persistence, through which the model loads what it refers to
    /// </summary>
    public interface IEntitySourceProvider
    {
        /// <summary>
        /// Gets the object of type <typeparamref name="TObject"/> with the given key, or null
        /// </summary>
        TObject Get<TObject>(Guid? key) where TObject : IdentifiedData;

        /// <summary>
        /// Gets the objects of type <typeparamref name="TObject"/> whose source key is the given key
        /// </summary>
        IEnumerable<TObject> GetRelations<TObject>(Guid? sourceKey) where TObject : IdentifiedData;
    }
}
