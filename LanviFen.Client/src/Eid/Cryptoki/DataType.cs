/*
 * Names three forms of input: clear data, raw hash or encoded hash.
 */
namespace LanviFen.Client.Eid.Cryptoki
{
    public enum DataType
    {
        Clear,
        RawHash,
        EncodedHash
    }
}
