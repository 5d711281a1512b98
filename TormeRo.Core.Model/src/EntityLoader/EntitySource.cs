using System;
using System.Collections.Generic;
using System.Linq;

namespace TormeRo.Core.Model.EntityLoader
{
    /// <summary>
    /// The source the model loads referred objects from; the host's persistence sets its provider
    /// </summary>
    public class EntitySource
    {
        /// <summary>
        /// Gets the source in use
        /// </summary>
        public static EntitySource Current { get; } = new EntitySource();

        /// <summary>
        /// Gets or sets the provider; with none, a load finds nothing
        /// </summary>
        public IEntitySourceProvider Provider { get; set; }

        /// <summary>
        /// Gets the object with the given key, or null
        /// </summary>
        public TObject Get<TObject>(Guid? key) where TObject : IdentifiedData
        {
            return key == null || Provider == null ? null : Provider.Get<TObject>(key);
        }

        /// <summary>
        /// Gets the objects whose source key is the given key
        /// </summary>
        public IEnumerable<TObject> GetRelations<TObject>(Guid? sourceKey) where TObject : IdentifiedData
        {
            return sourceKey == null || Provider == null ? Enumerable.Empty<TObject>() : Provider.GetRelations<TObject>(sourceKey);
        }
    }
}
