using System;

namespace TormeRo.Core.ViewModel
{
    /// <summary>
    /// The place of one object in a view-model serialization: the property it is written or read for, the object, and the context it sits in
    /// </summary>
    public abstract class SerializationContext
    {
        /// <summary>
        /// Creates a context for the object written or read as the named property, within the parent context
        /// </summary>
        protected SerializationContext(string propertyName, object instance, SerializationContext parent)
        {
            PropertyName = propertyName;
            Instance = instance;
            Parent = parent;
        }

        /// <summary>
        /// Gets the name of the property that this context writes or reads
        /// </summary>
        public string PropertyName { get; }

        /// <summary>
        /// Gets the object of this context: the object being written, or the object a property is read into
        /// </summary>
        public object Instance { get; }

        /// <summary>
        /// Gets the context this one sits in, or null for the root
        /// </summary>
        public SerializationContext Parent { get; }

        /// <summary>
        /// Gets whether the named property of the object is to be written
        /// </summary>
        public abstract bool ShouldSerialize(string propertyName);

        /// <summary>
        /// Gets whether the named property, not set on the object with the given key, is to be loaded before it is written
        /// </summary>
        public abstract bool ShouldForceLoad(string propertyName, Guid? key);

        /// <summary>
        /// Records that the named property of the object with the given key could not be loaded, so that it is not tried again
        /// </summary>
        public abstract void RegisterMissTarget(string propertyName, Guid key);
    }
}
