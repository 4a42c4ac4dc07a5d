namespace Unity.Services.Core.Internal
{
    /// <summary>
    /// Marks a component that CoreRegistry hands out under its interface.
    /// </summary>
    public interface IServiceComponent
    {
    }
}
