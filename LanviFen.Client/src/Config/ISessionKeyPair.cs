/*
 * Session key settings: which factory makes keys and how long they live.
 */
#region Using Directives


#endregion Using Directives


namespace LanviFen.Client.Config
{
    public interface ISessionKeyPair
    {
        IFactory Factory { get; }
        ILifetimeManagement LifetimeManager { get; }
    }
}
