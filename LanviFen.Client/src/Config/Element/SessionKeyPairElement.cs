/*
 * Groups the session key pair settings as two child configuration elements: the key factory and
 * the lifetime manager. Both are also exposed through ISessionKeyPair.
 */
#region Using Directives

using LanviFen.Client.Config;
using System.Configuration;

#endregion Using Directives


namespace LanviFen.Client.Config.Element
{
    public class SessionKeyPairElement : BaseElement, ISessionKeyPair
    {
        /// <summary>
        /// A child element that is left out still yields an element, whose attributes take their
        /// declared defaults.
        /// </summary>
        [ConfigurationProperty("factory")]
        public FactoryElement Factory
        {
            get { return (FactoryElement)base["factory"]; }
            set { base["factory"] = value; }
        }

        [ConfigurationProperty("lifetimeManager")]
        public LifetimeManagementElement LifetimeManager
        {
            get { return (LifetimeManagementElement)base["lifetimeManager"]; }
            set { base["lifetimeManager"] = value; }
        }

        /// <summary>
        /// The explicit interface members return the same child instances as the typed properties.
        /// </summary>
        IFactory ISessionKeyPair.Factory
        {
            get { return this.Factory; }
        }

        ILifetimeManagement ISessionKeyPair.LifetimeManager
        {
            get { return this.LifetimeManager; }
        }
    }
}
