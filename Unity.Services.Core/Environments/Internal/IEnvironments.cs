using Unity.Services.Core.Internal;

namespace Unity.Services.Core.Environments.Internal
{
    /// <summary>
    /// The environment the services use, as the caller named it in the initialization options.
    /// </summary>
    public interface IEnvironments : IServiceComponent
    {
        string Current { get; }
    }
}
