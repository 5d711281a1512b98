using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using TormeRo.Core.Model;
using TormeRo.Core.Model.EntityLoader;
using TormeRo.Core.Model.Interfaces;

namespace TormeRo.Core
{
    /// <summary>
    /// Extension methods of the model
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// Gets or sets the host's privacy filter, which is given each loaded object and returns what may be shown
        /// </summary>
        public static Func<IdentifiedData, IdentifiedData> PrivacyFilter { get; set; }

        /// <summary>
        /// Returns the named property if it is set, else loads it by its key from the entity source and returns it; setting
        /// it on the object is left to the caller, which may hand it to the privacy filter first
        /// </summary>
        public static TReturn LoadProperty<TReturn>(this IAnnotatedResource me, string propertyName, bool loadFast = false, IEnumerable<IdentifiedData> ignoreList = null) where TReturn : IdentifiedData
        {
            var property = me.GetType().GetRuntimeProperty(propertyName);
            if (property.GetValue(me) is TReturn current)
                return current;
            var keyProperty = me.GetType().GetRuntimeProperty(propertyName + "Key")
                ?? me.GetType().GetRuntimeProperty(Regex.Replace(propertyName, "Concept$", "Key"));
            var loaded = EntitySource.Current.Get<TReturn>((Guid?)keyProperty?.GetValue(me));
            return loaded != null && ignoreList?.Any(o => o.Key == loaded.Key) != true ? loaded : null;
        }

        /// <summary>
        /// Returns the named list if it holds anything, else loads the objects whose source is this object, sets the list and returns it
        /// </summary>
        public static IEnumerable<TReturn> LoadCollection<TReturn>(this IAnnotatedResource me, string propertyName, bool loadFast = false, IEnumerable<IdentifiedData> ignoreList = null) where TReturn : IdentifiedData
        {
            var property = me.GetType().GetRuntimeProperty(propertyName);
            if (property.GetValue(me) is IList current && current.Count > 0)
                return current.OfType<TReturn>();
            var loaded = EntitySource.Current.GetRelations<TReturn>(me.Key)
                .Where(o => ignoreList?.Any(i => i.Key == o.Key) != true).ToList();
            property.SetValue(me, loaded);
            return loaded;
        }

        /// <summary>
        /// Hands the object to the host's privacy filter where one is registered, and returns what it gives back
        /// </summary>
        public static TData ApplyPrivacyPolicies<TData>(this TData me) where TData : IdentifiedData
        {
            return me == null || PrivacyFilter == null ? me : PrivacyFilter(me) as TData;
        }

        /// <summary>
        /// Copies onto <paramref name="toEntity"/> each property that it does not set and <paramref name="fromEntity"/> does
        /// </summary>
        public static TObject CopyObjectData<TObject>(this TObject toEntity, TObject fromEntity)
        {
            foreach (var property in typeof(TObject).GetRuntimeProperties().Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0))
            {
                var value = property.GetValue(fromEntity);
                var current = property.GetValue(toEntity);
                var unset = property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
                if (value != null && !value.Equals(unset) && (current == null || current.Equals(unset)))
                    property.SetValue(toEntity, value);
            }
            return toEntity;
        }
    }
}
