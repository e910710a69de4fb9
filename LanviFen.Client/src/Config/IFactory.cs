/*
 * Exposes the type name of the key factory to instantiate.
 */
#region Using Directives


#endregion Using Directives


namespace LanviFen.Client.Config
{
    public interface IFactory
    {
        string FactoryType { get; }
    }
}
