/*
 * Runs each token route of Router against a live service and checks the reply text. One more test
 * checks that a refused POST throws without changing the caller's ref variable.
 */
using System;
using Xunit;
namespace RoutingServiceElbetix
{
    // Needs the token stand-in running on the port that src/App.config names.
    public class RouterTests
    {
        /// <summary>
        /// This regex is not anchored, so it passes if the key and a 32-character lowercase hex
        /// value appear anywhere in the reply.
        /// </summary>
        private const string Token = "\"access_token\": \"[0-9a-f]{32}\"";

        [Fact]
        public void GetTokenReturnsToken()
        {
            Assert.Matches(Token, new Router().GetToken());
        }

        [Fact]
        public void GetTokenByFactoryReturnsToken()
        {
            Assert.Matches(Token, new Router().GetTokenByFactory());
        }

        [Fact]
        public void GetTokenByWebClientReturnsToken()
        {
            Assert.Matches(Token, new Router().GetTokenByWebClient());
        }

        [Fact]
        public void GetTokenByRestSharpReturnsToken()
        {
            Assert.Matches(Token, new Router().GetTokenByRestSharp());
        }

        [Fact]
        public void RefusedRequestThrowsAndLeavesResponse()
        {
            string response = "unchanged";
            // The empty url selects the configured token URL, and the body leaves out the password
            // so that the service refuses it.
            Assert.ThrowsAny<Exception>(() => new CallerJSON().GetPOSTResponse(ref response, "", "{\"username\":\"routing\"}"));
            Assert.Equal("unchanged", response);
        }
    }
}
