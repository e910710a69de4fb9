using Microsoft.Web.Services3;
using Microsoft.Web.Services3.Design;
using LanviFen.Client.Wse3;

namespace LanviFen.Client.Wse3
{
	/// <summary>
	/// Politique par défaut pour lancer les appels Webservices.
	/// </summary>
	internal class AssignerLanviFenPolicy : Policy
	{
		/// <summary>
		/// Constructeur de la politique par défaut.
		/// </summary>
		/// <param name="sLogin">Login pour l'horodatage de sécurité WS-Security</param>
		/// <param name="sPass">Mot de passe pour l'horodatage de sécurité WS-Security</param>
		public AssignerLanviFenPolicy(string sLogin, string sPass) : base(new PolicyAssertion[] { }) {

			// Créer l'action du policy (Assertion)
			LanviFenAssertion assertion = new LanviFenAssertion();

			// Créer le provider d'authentification
			UsernameTokenProvider userProvider = new UsernameTokenProvider();
			// The login and password go into a WS-Security username token, carried by the single
			// assertion added to a policy that starts with no assertions. Every call made through
			// this policy sends these credentials.
			userProvider.Username = sLogin;
			userProvider.Password = sPass;

			// Lier le provider à l'action
			assertion.LicenseProvider = userProvider;

			// Remplir l'action
			assertion.LicenseProvider.Username = sLogin;
			assertion.LicenseProvider.Password = sPass;

			// Ajouter l'action au policy
			this.Assertions.Add(assertion);
		} // Fin constructeur
	} // Fin AssignerLanviFenPolicy
} // Fin namespace LanviFen.Client.Wse3
