/*
 * Selects one of two eID certificates: authentication or signature.
 */
#region Using Directives


#endregion Using Directives


namespace LanviFen.Client.Eid
{
    public enum EidCertType
    {
        Authentication,
        Signature,
    }
}
