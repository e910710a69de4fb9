/*
 * The XKMS 2 service endpoint, given as a single address URI.
 */
#region Using Directives

using System;

#endregion Using Directives


namespace LanviFen.Client.Config
{
    public interface IXkms2Endpoint
    {
        Uri Address { get; }
    }
}
