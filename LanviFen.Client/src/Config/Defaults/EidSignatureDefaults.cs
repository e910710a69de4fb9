/*
 * Holds default Eid signature settings in plain mutable fields. FixForOldEid starts false and the
 * label starts as "Authentication", so these defaults pass the certificate-label check in
 * ConfigurationHelper.Validate.
 */
#region using
#endregion

namespace LanviFen.Client.Config.Defaults
{
	// single-threaded use only
	public class EidSignatureDefaults : SignatureDefaults, IEidSignature
	{
		//
		// Public members
		//
		#region FixForOldEid
		private bool fixForOldEid;
		public bool FixForOldEid
		{
			set { fixForOldEid = value; }
			get { return fixForOldEid; }
		}
		#endregion

		#region LabelOfCertificateOnEid
		private string labelOfCertificateOnEid = "Authentication";
		public string LabelOfCertificateOnEid
		{
			set { labelOfCertificateOnEid = value; }
			get { return labelOfCertificateOnEid; }
		}
		#endregion

	}
}
