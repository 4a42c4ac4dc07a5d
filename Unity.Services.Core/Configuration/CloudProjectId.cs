/*
 * Supplies the cloud project id by reading Unity's Application.cloudProjectId on every call.
 */
using UnityEngine;

namespace Unity.Services.Core.Configuration
{
    class CloudProjectId : Internal.ICloudProjectId
    {
        public string GetCloudProjectId()
        {
            return Application.cloudProjectId;
        }
    }
}
