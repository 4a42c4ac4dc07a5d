/*
 * Holds the current environment name as a service component; anyone can read it, but only this
 * assembly can set it.
 */
using Unity.Services.Core.Internal;


namespace Unity.Services.Core.Environments.Internal
{
    class Environments
        : IEnvironments, IServiceComponent
    {
        private string current;

        public string Current
        {
            get { return current; }
            // Stores the value unchecked, so null or empty names are kept as given.
            internal set { current = value; }
        }
    }
}
