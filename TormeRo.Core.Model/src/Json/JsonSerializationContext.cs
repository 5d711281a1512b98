using System;
using System.Collections.Generic;
using TormeRo.Core.Model;

namespace TormeRo.Core.ViewModel.Json
{
    /// <summary>
    /// The place of one object in a view-model JSON serialization
    /// </summary>
    public class JsonSerializationContext : SerializationContext
    {
        /// <summary>
        /// The misses of this run (property name and key), held by the root context
        /// </summary>
        private readonly HashSet<string> m_missTargets = new HashSet<string>();

        /// <summary>
        /// Creates a context for the object written or read as the named property, within the parent context
        /// </summary>
        public JsonSerializationContext(string propertyName, JsonViewModelSerializer context, object instance, SerializationContext parent)
            : base(propertyName, instance, parent)
        {
            JsonContext = context;
        }

        /// <summary>
        /// Gets the serializer that this context belongs to
        /// </summary>
        public JsonViewModelSerializer JsonContext { get; }

        /// <summary>
        /// Gets the root context of this run
        /// </summary>
        private JsonSerializationContext Root
        {
            get
            {
                var root = this;
                while (root.Parent is JsonSerializationContext parent)
                    root = parent;
                return root;
            }
        }

        /// <summary>
        /// Gets whether the named property of the object is to be written: every property is
        /// </summary>
        public override bool ShouldSerialize(string propertyName) => true;

        /// <summary>
        /// Gets whether the named property of the object with the given key is to be loaded: only when the serializer
        /// says force load, no miss was recorded for that property and key in this run, and the object is not already
        /// being written further up the context chain. A miss under no key is not looked up: it would stand for every keyless object
        /// </summary>
        public override bool ShouldForceLoad(string propertyName, Guid? key)
        {
            if (!JsonContext.ForceLoad || (key.GetValueOrDefault() != Guid.Empty && Root.m_missTargets.Contains(MissTarget(propertyName, key.Value))))
                return false;
            for (var parent = Parent; parent != null; parent = parent.Parent)
                if (IsSameObject(parent.Instance, Instance))
                    return false;
            return true;
        }

        /// <summary>
        /// Records on the root context that the named property of the object with the given key could not be loaded; a miss
        /// under an empty key (an object with no key) is not recorded
        /// </summary>
        public override void RegisterMissTarget(string propertyName, Guid key)
        {
            if (key != Guid.Empty)
                Root.m_missTargets.Add(MissTarget(propertyName, key));
        }

        /// <summary>
        /// The entry of a miss in the root's record
        /// </summary>
        private static string MissTarget(string propertyName, Guid key) => $"{propertyName}/{key}";

        /// <summary>
        /// Whether two instances are one object: the same reference, or model objects with the same key
        /// </summary>
        private static bool IsSameObject(object first, object second)
        {
            if (ReferenceEquals(first, second))
                return first != null;
            return first is IdentifiedData firstData && second is IdentifiedData secondData
                && firstData.Key.HasValue && firstData.Key == secondData.Key;
        }
    }
}
