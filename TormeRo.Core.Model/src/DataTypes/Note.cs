using System;
using TormeRo.Core.Model.Entities;

namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// A note written on an object
    /// </summary>
    /// <typeparam name="TSource">The type of the object it belongs to</typeparam>
    public abstract class Note<TSource> : Association<TSource> where TSource : IdentifiedData
    {
        private Entity m_author;

        /// <summary>
        /// Gets or sets the text
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the author key
        /// </summary>
        public Guid? AuthorKey { get; set; }

        /// <summary>
        /// Gets or sets the author
        /// </summary>
        public Entity Author
        {
            get => m_author;
            set { m_author = value; AuthorKey = value?.Key ?? AuthorKey; }
        }
    }
}
