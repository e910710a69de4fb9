/*
 * Holds the key factory type name in code for use through IFactory. The value is settable and
 * starts from the same string that FactoryElement declares as its default.
 */
#region Using Directives

using LanviFen.Client.Config;
using System;

#endregion Using Directives


namespace LanviFen.Client.Config.Defaults
{
    public class FactoryDefaults : DefaultsBase, IFactory
    {
        /// <summary>
        /// This is an assembly-qualified type name, so resolving it needs that exact assembly
        /// identity to be loadable.
        /// </summary>
        private string factoryType = "LanviFen.Client.Plugin.CryptoApi.KeyFactory, LanviFen.Client.Plugin.CryptoApi, Version=1.1.0.0, Culture=neutral, PublicKeyToken=81f2226559b9a0b9";

        public string FactoryType
        {
            get { return this.factoryType; }
            set { this.factoryType = value; }
        }
    }
}
