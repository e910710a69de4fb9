/*
 * Configuration element with one optional flag, validateSignature, which defaults to true.
 */
#region Using Directives

using LanviFen.Client.Config;
using System.Configuration;

#endregion Using Directives


namespace LanviFen.Client.Config.Element
{
    public class SignatureElement : BaseElement, ISignature
    {
        [ConfigurationProperty("validateSignature", DefaultValue = true, IsRequired = false)]
        public bool ValidateSignature
        {
            get { return (bool)base["validateSignature"]; }
            set { base["validateSignature"] = value; }
        }
    }
}
