/*
 * Reads the key factory type name from the "type" attribute of a configuration element and exposes
 * it as IFactory.FactoryType.
 */
#region Using Directives

using LanviFen.Client.Config;
using System;
using System.Configuration;

#endregion Using Directives


namespace LanviFen.Client.Config.Element
{
    public class FactoryElement : BaseElement, IFactory
    {
        /// <summary>
        /// The XML attribute is "type" while the property is FactoryType. Its default matches
        /// FactoryDefaults, so an empty element selects the same factory.
        /// </summary>
        [ConfigurationProperty("type",
            DefaultValue = "LanviFen.Client.Plugin.CryptoApi.KeyFactory, LanviFen.Client.Plugin.CryptoApi, Version=1.1.0.0, Culture=neutral, PublicKeyToken=81f2226559b9a0b9"
            )]
        public string FactoryType
        {
            get { return (string)base["type"]; }
            set { base["type"] = value; }
        }
    }
}
