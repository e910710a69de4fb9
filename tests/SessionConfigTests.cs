/*
 * Checks that a SessionManager built from untouched RootDefaults fails with a configuration error
 * naming the XKMS2 endpoint address.
 */
using System.Configuration;
using LanviFen.Client;
using LanviFen.Client.Config.Defaults;
using Xunit;

public class SessionConfigTests
{
	[Fact]
	public void NoXkms2AddressGivesItsConfigurationError()
	{
		var ex = Assert.Throws<ConfigurationErrorsException>(() => new SessionManager(new RootDefaults()));
		Assert.Contains("'xkms2Client/xkms2Endpoint/address'", ex.Message);
	}
}
