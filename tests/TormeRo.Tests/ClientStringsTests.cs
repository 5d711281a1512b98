/*
 * Checks that the authentication error text resolves to the neutral English string with no culture
 * set, and still falls back to it for a culture that has no texts of its own.
 */
using System.Globalization;
using TormeRo.DisconnectedClient.i18n;
using Xunit;

namespace TormeRo.Tests
{
    public class ClientStringsTests
    {
        [Fact]
        public void NeutralTextAndFallbackForCultureWithoutTexts()
        {
            // Culture is static and shared across tests, so it is cleared first and restored in
            // the finally block so that later tests never see the borrowed culture.
            Strings.Culture = null;
            Assert.Equal("Wrong username / password supplied", Strings.err_authentication_exception);
            Strings.Culture = CultureInfo.GetCultureInfo("fr-CA");
            try
            {
                Assert.Equal("Wrong username / password supplied", Strings.err_authentication_exception);
            }
            finally
            {
                Strings.Culture = null;
            }
        }
    }
}
