/*
 * Creates and inspects HMAC-signed JWTs through JwtSecurityTokenHandler. The string and claim
 * overloads build a SecurityTokenDescriptor from their inputs, take the key from GetSigningKey and
 * serialize the result; GetTokenExpireTime resolves its key the same way, so a token verifies only
 * when both calls receive the same non-blank key string or both leave it blank.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using Microsoft.IdentityModel.Tokens;

namespace Elk.AspNetCore.Mvc
{
    public class JwtAuthentication : IJwtAuthentication
    {
        /// <summary>
        /// Static, so every instance and call in the process signs and validates with the same 64
        /// random bytes; a process restart makes a new key, and tokens signed with the earlier
        /// default key stop validating.
        /// </summary>
        private static readonly byte[] DefaultSigningKey = CreateDefaultSigningKey();

        private static byte[] CreateDefaultSigningKey()
        {
            var key = new byte[64];
            RandomNumberGenerator.Fill(key);
            return key;
        }

        private static byte[] GetSigningKey(string encryptionKey)
        {
            // Null, empty or whitespace-only strings fall back to the default key; otherwise the
            // UTF-8 bytes of the string become the symmetric key, e.g. a 32-character ASCII string
            // gives a 32-byte key.
            return !string.IsNullOrWhiteSpace(encryptionKey)
                ? Encoding.UTF8.GetBytes(encryptionKey)
                : DefaultSigningKey;
        }

        public string CreateToken(SecurityTokenDescriptor securityTokenDescriptor)
        {
            var tokenHandler = new JwtSecurityTokenHandler();
            var token = tokenHandler.CreateToken(securityTokenDescriptor);
            return tokenHandler.WriteToken(token);
        }

        public string CreateToken(string userData, string encryptionKey = null
            , DateTime? expireTime = null
            , string encryptionAlgorithms = SecurityAlgorithms.HmacSha256Signature)
        {
            byte[] key = GetSigningKey(encryptionKey);

            JwtSecurityTokenHandler tokenHandler = new JwtSecurityTokenHandler();


            var securityTokenDescriptor = new SecurityTokenDescriptor()
            {
                Subject = new ClaimsIdentity(new[]
                {
                    new Claim(ClaimTypes.UserData, userData),
                }),
                Expires = expireTime ?? (DateTime.Now.AddMinutes(3)),
                SigningCredentials = new SigningCredentials(
                    new SymmetricSecurityKey(key),
                    string.IsNullOrWhiteSpace(encryptionAlgorithms)
                        ? SecurityAlgorithms.HmacSha256Signature
                        : encryptionAlgorithms
                ),
            };


            var securityToken = tokenHandler.CreateToken(securityTokenDescriptor);
            return tokenHandler.WriteToken(securityToken);
        }

        public string CreateToken(List<Claim> userClaims, string encryptionKey = null
            , DateTime? expireTime = null
            , string encryptionAlgorithms = SecurityAlgorithms.HmacSha256Signature)
        {
            byte[] key = GetSigningKey(encryptionKey);

            JwtSecurityTokenHandler tokenHandler = new JwtSecurityTokenHandler();


            // Same descriptor as the single-value overload, except the caller's claims form the
            // whole subject.
            var securityTokenDescriptor = new SecurityTokenDescriptor()
            {
                Subject = new ClaimsIdentity(userClaims),
                Expires = expireTime ?? (DateTime.Now.AddMinutes(3)),
                SigningCredentials = new SigningCredentials(
                    new SymmetricSecurityKey(key),
                    string.IsNullOrWhiteSpace(encryptionAlgorithms)
                        ? SecurityAlgorithms.HmacSha256Signature
                        : encryptionAlgorithms
                ),
            };


            var securityToken = tokenHandler.CreateToken(securityTokenDescriptor);
            return tokenHandler.WriteToken(securityToken);
        }

        public SecurityToken ReadToken(string token)
        {
            JwtSecurityTokenHandler tokenHandler = new JwtSecurityTokenHandler();

            // Parses the compact JWT without checking its signature or lifetime.
            return tokenHandler.ReadToken(token);
        }

        public DateTime GetTokenExpireTime(string token, string encryptionKey = null)
        {
            byte[] key = GetSigningKey(encryptionKey);

            var validationParameters = new TokenValidationParameters()
            {
                ValidateIssuerSigningKey = true,
                IssuerSigningKey = new SymmetricSecurityKey(key),
                ValidateIssuer = false,
                ValidateAudience = false,
                ValidateLifetime = true
            };
            JwtSecurityTokenHandler tokenHandler = new JwtSecurityTokenHandler();
            // ValidateToken throws when the signature does not match the resolved key or the token
            // has expired, so an expired token raises an exception instead of returning a past
            // time.
            tokenHandler.ValidateToken(token, validationParameters, out SecurityToken securityToken);

            return securityToken.ValidTo;
        }
    }
}
