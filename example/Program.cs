/*
 * A minimal web app allows cross-origin calls from one front-end origin, then exposes routes that
 * issue a JWT for a user name, read a token's expiry, and list the Size members as value/text
 * pairs taken from their descriptions.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Elk.AspNetCore.Mvc;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddCors();

var app = builder.Build();
app.UseCrossOriginResource(new List<string> { "http://localhost:3000" });

var jwt = new JwtAuthentication();
app.MapGet("/token", (string user) => jwt.CreateToken(user));
app.MapGet("/expire", (string token) => jwt.GetTokenExpireTime(token));
app.MapGet("/list", () => MvcTools.GetListWithDescription<Size>().Select(item => new { item.Value, item.Text }));

app.Run();

enum Size
{
    [Description("Small cup")]
    Small,

    [Description("Large cup")]
    Large,
}
