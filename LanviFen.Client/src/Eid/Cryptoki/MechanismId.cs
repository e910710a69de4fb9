namespace LanviFen.Client.Eid.Cryptoki
{
    /// <summary>
    /// PKCS#11 mechanism identifiers; the values must match the standard.
    /// </summary>
    public enum MechanismId
    {
        RSA_PKCS = 0x00000001,
        SHA1_RSA_PKCS = 0x00000006
    }
}
