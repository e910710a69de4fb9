/*
 * A disposable session exposing its activity, optional expiry and current certificate.
 */
#region Using Directives

using System;
using System.Security.Cryptography.X509Certificates;

#endregion Using Directives


namespace LanviFen.Client
{
    interface ISessionManager : IDisposable
    {
        bool IsActive { get; }
        DateTime? Expires { get; }
        X509Certificate2 CurrentCertificate { get; }
    }
}
