/*
 * Exposes the user id kept on UnityServices; subscriptions are forwarded to
 * UnityServices.ExternalUserIdProperty, so no handlers are stored here.
 */
using System;

namespace Unity.Services.Core.Configuration
{
    class ExternalUserId : Internal.IExternalUserId
    {
        public string UserId => UnityServices.ExternalUserId;

        public event Action<string> UserIdChanged
        {
            add => UnityServices.ExternalUserIdProperty.UserIdChanged += value;
            remove => UnityServices.ExternalUserIdProperty.UserIdChanged -= value;
        }
    }
}
