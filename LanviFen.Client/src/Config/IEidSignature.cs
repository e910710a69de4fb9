/*
 * Signature settings extended with an old-eID switch and the certificate label.
 */
#region Using Directives


#endregion Using Directives


namespace LanviFen.Client.Config
{
    public interface IEidSignature : ISignature
    {
        bool FixForOldEid { get; }
        string LabelOfCertificateOnEid { get; }
    }
}
