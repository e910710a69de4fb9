/*
 * Cryptoki attribute type codes; the values must match PKCS#11 numbering.
 */
namespace LanviFen.Client.Eid.Cryptoki
{
    public enum AttributeId
    {
        Class = 0x00000000,
        Label = 0x00000003,
        Value = 0x00000011,
        Subject = 0x00000101,
        Id = 0x00000102
    }
}
