/*
 * Round-trip tests for JwtAuthentication: tokens are created from a user name, a claim list or a
 * full descriptor, then read back or checked for expiry. xUnit builds a new test class for each
 * test, so every test gets its own JwtAuthentication. Tokens meant to pass validation are signed
 * with Key, whose 34 UTF-8 bytes meet the 256-bit minimum for HMAC-SHA256.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Security.Claims;
using System.Text;
using Microsoft.IdentityModel.Tokens;
using Xunit;

namespace Elk.AspNetCore.Mvc.Tests
{
    public class JwtAuthenticationTests
    {
        private const string Key = "a signing key of at least 32 bytes";

        private static readonly SigningCredentials Credentials = new SigningCredentials(
            new SymmetricSecurityKey(Encoding.UTF8.GetBytes(Key)), SecurityAlgorithms.HmacSha256Signature);

        private readonly JwtAuthentication jwt = new JwtAuthentication();

        private static string ClaimValue(SecurityToken token, string type)
        {
            // Throws if the token is not a JwtSecurityToken or has no claim of that type, so a
            // missing claim fails the test.
            return ((JwtSecurityToken)token).Claims.First(c => c.Type == type).Value;
        }

        [Fact]
        public void UserDataTokenGivesBackItsExpiryAndData()
        {
            var expireTime = DateTime.UtcNow.AddMinutes(10);
            // JWT expiry is stored in whole seconds, so sub-second ticks are dropped first;
            // 12:10:05.734 becomes 12:10:05.000, and the time read back can then match exactly.
            expireTime = expireTime.AddTicks(-(expireTime.Ticks % TimeSpan.TicksPerSecond));

            string token = jwt.CreateToken("alice", Key, expireTime);

            Assert.Equal(expireTime, jwt.GetTokenExpireTime(token, Key));
            Assert.Equal("alice", ClaimValue(jwt.ReadToken(token), ClaimTypes.UserData));
        }

        [Fact]
        public void ClaimsAndDescriptorTokensCarryWhatTheyWereGiven()
        {
            string claimsToken = jwt.CreateToken(new List<Claim> { new Claim("role", "admin") }, Key);
            string descriptorToken = jwt.CreateToken(new SecurityTokenDescriptor
            {
                Issuer = "issuer",
                SigningCredentials = Credentials,
            });

            Assert.Equal("admin", ClaimValue(jwt.ReadToken(claimsToken), "role"));
            Assert.Equal("issuer", jwt.ReadToken(descriptorToken).Issuer);
        }

        [Fact]
        public void OnlyTheSigningKeyChecksAndExpiredTokensFail()
        {
            string defaultKeyToken = jwt.CreateToken("alice");
            string expiredToken = jwt.CreateToken(new SecurityTokenDescriptor
            {
                NotBefore = DateTime.UtcNow.AddHours(-2),
                Expires = DateTime.UtcNow.AddHours(-1),
                SigningCredentials = Credentials,
            });

            Assert.True(jwt.GetTokenExpireTime(defaultKeyToken) > DateTime.UtcNow);
            // The token from the one-argument overload passes the keyless check but fails against
            // Key, so it was signed with some other key.
            Assert.ThrowsAny<SecurityTokenException>(() => jwt.GetTokenExpireTime(defaultKeyToken, Key));
            Assert.ThrowsAny<SecurityTokenException>(() => jwt.GetTokenExpireTime(expiredToken, Key));
        }
    }
}
