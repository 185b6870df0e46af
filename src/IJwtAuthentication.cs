/*
 * Declares the token service contract: building signed JWT strings from a descriptor, a single
 * user-data value or a claim list, parsing a token, and reading the expiry of a token that passes
 * validation.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using Microsoft.IdentityModel.Tokens;

namespace Elk.AspNetCore.Mvc
{
    public interface IJwtAuthentication
    {
        string CreateToken(SecurityTokenDescriptor securityTokenDescriptor);

        string CreateToken(string userData, string encryptionKey = null
            , DateTime? expireTime = null
            , string encryptionAlgorithms = SecurityAlgorithms.HmacSha256Signature);

        string CreateToken(List<Claim> userClaims, string encryptionKey = null
            , DateTime? expireTime = null
            , string encryptionAlgorithms = SecurityAlgorithms.HmacSha256Signature);

        SecurityToken ReadToken(string token);

        DateTime GetTokenExpireTime(string token, string encryptionKey = null);
    }
}
