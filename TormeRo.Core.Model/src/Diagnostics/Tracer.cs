using System;
using System.Diagnostics;

namespace TormeRo.Core.Diagnostics
{
    /// <summary>
    /// Writes the trace of a component
    /// </summary>
    public class Tracer
    {
        private readonly TraceSource m_source;

        private Tracer(string name)
        {
            m_source = new TraceSource(name);
        }

        /// <summary>
        /// Gets the tracer of a type
        /// </summary>
        public static Tracer GetTracer(Type type) => new Tracer(type.FullName);

        /// <summary>
        /// Traces an error
        /// </summary>
        public void TraceError(string format, params object[] args) => m_source.TraceEvent(TraceEventType.Error, 0, format, args);
    }
}
