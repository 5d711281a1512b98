// A stand-in for the back end's persistence: the entity source provider of the example and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TormeRo.Core.Model;
using TormeRo.Core.Model.EntityLoader;
using TormeRo.Core.Model.Interfaces;

namespace TormeRo.Stubs
{
    /// <summary>
    /// Holds objects in memory and answers loads from them. Like a persistence, each load gives a new object
    /// that carries the held object's values and keys, without the objects and lists of objects it refers to.
    /// </summary>
    public class InMemoryEntitySourceProvider : IEntitySourceProvider
    {
        private readonly List<IdentifiedData> m_objects = new List<IdentifiedData>();

        /// <summary>
        /// Holds the object
        /// </summary>
        public void Add(IdentifiedData data)
        {
            m_objects.Add(data);
        }

        /// <summary>
        /// Gets the held object of type <typeparamref name="TObject"/> with the given key, or null
        /// </summary>
        public TObject Get<TObject>(Guid? key) where TObject : IdentifiedData
        {
            var held = m_objects.OfType<TObject>().FirstOrDefault(o => o.Key == key);
            return held == null ? null : Load(held);
        }

        /// <summary>
        /// Gets the held objects of type <typeparamref name="TObject"/> whose source key is the given key
        /// </summary>
        public IEnumerable<TObject> GetRelations<TObject>(Guid? sourceKey) where TObject : IdentifiedData
        {
            return m_objects.OfType<TObject>()
                .Where(o => o is ISimpleAssociation association && association.SourceEntityKey == sourceKey)
                .Select(Load)
                .ToList();
        }

        /// <summary>
        /// A new object with the held object's values and keys, and no referred objects
        /// </summary>
        private static TObject Load<TObject>(TObject held) where TObject : IdentifiedData
        {
            var loaded = (TObject)Activator.CreateInstance(held.GetType());
            foreach (var property in held.GetType().GetRuntimeProperties())
            {
                if (!property.CanRead || !property.CanWrite || property.GetIndexParameters().Length > 0 || RefersToObjects(property.PropertyType))
                    continue;
                property.SetValue(loaded, property.GetValue(held));
            }
            return loaded;
        }

        /// <summary>
        /// Whether a property of the type refers to model objects
        /// </summary>
        private static bool RefersToObjects(Type type)
        {
            return typeof(IdentifiedData).IsAssignableFrom(type)
                || (typeof(IEnumerable).IsAssignableFrom(type) && type.IsGenericType && typeof(IdentifiedData).IsAssignableFrom(type.GetGenericArguments()[0]));
        }
    }
}
