namespace LanviFen.Client.Config.Defaults
{
	/// <summary>
	/// Represents the defaults of the ISignature configuration section.
	/// </summary>
	public class SignatureDefaults : DefaultsBase, ISignature
	{
		/// <summary>
		/// Defaults to false, so signatures are not validated unless configured.
		/// </summary>
		private bool validateSignature;

		/// <summary>
		/// Gets or sets the ValidateSignature variable.
		/// </summary>
		public bool ValidateSignature
		{
			get { return this.validateSignature; }
			set { this.validateSignature = value; }
		}
	}
}
