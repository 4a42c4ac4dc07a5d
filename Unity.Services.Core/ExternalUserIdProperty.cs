using System;

namespace Unity.Services.Core
{
    /// <summary>
    /// The external user id, raising UserIdChanged with the new id whenever it is set.
    /// </summary>
    class ExternalUserIdProperty
    {
        public event Action<string> UserIdChanged;

        string m_UserId;

        public string UserId
        {
            get => m_UserId;
            set
            {
                m_UserId = value;
                UserIdChanged?.Invoke(m_UserId);
            }
        }
    }
}
