/*
 * A single flag stating whether signatures should be validated.
 */
#region Using Directives


#endregion Using Directives


namespace LanviFen.Client.Config
{
    public interface ISignature
    {
        bool ValidateSignature { get; }
    }
}
