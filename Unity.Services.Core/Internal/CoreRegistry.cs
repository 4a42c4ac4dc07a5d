using System;
using System.Collections.Generic;

namespace Unity.Services.Core.Internal
{
    /// <summary>
    /// Holds one component for each interface it is registered under.
    /// </summary>
    public sealed class CoreRegistry
    {
        public static CoreRegistry Instance { get; } = new CoreRegistry();

        readonly Dictionary<Type, IServiceComponent> m_Components = new Dictionary<Type, IServiceComponent>();

        public void RegisterServiceComponent<T>(T component)
            where T : IServiceComponent
        {
            // Keyed by the type argument, not the object's own type; registering again under the
            // same T replaces the earlier component.
            m_Components[typeof(T)] = component;
        }

        public T GetServiceComponent<T>()
            where T : IServiceComponent
        {
            // Throws KeyNotFoundException when nothing is registered under T.
            return (T)m_Components[typeof(T)];
        }
    }
}
