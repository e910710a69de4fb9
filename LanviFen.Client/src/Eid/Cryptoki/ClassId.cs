/*
 * Cryptoki object class codes for certificates and private keys.
 */
namespace LanviFen.Client.Eid.Cryptoki
{
    public enum ClassId
    {
        Certificate = 0x00000001,
        PrivateKey = 0x00000003,
    }
}
