/*
 * Tests the cross-origin middleware by running a bare request pipeline on a preflight request and
 * checking the response. Preflight builds a fresh service provider and pipeline on each call, so
 * no state carries between requests. The open policy is expected to answer with a wildcard, while
 * an origin list echoes back only a listed origin.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Elk.AspNetCore.Mvc.Tests
{
    public class CorsTests
    {
        private static async Task<HttpContext> Preflight(Action<IApplicationBuilder> useCors, string origin)
        {
            // CORS and logging services are registered so middleware added by useCors can resolve
            // what it needs; the same provider also serves as the context's RequestServices.
            IServiceProvider services = new ServiceCollection().AddCors().AddLogging().BuildServiceProvider();
            var app = new ApplicationBuilder(services);
            useCors(app);
            var context = new DefaultHttpContext { RequestServices = services };
            // An OPTIONS request carrying both Origin and Access-Control-Request-Method is what
            // marks it as a CORS preflight rather than an ordinary call.
            context.Request.Method = "OPTIONS";
            context.Request.Headers.Origin = origin;
            context.Request.Headers.AccessControlRequestMethod = "PUT";
            // Build folds the configured middleware into one request delegate, which is invoked
            // directly with no server.
            await app.Build()(context);
            return context;
        }

        [Fact]
        public async Task AnyOriginIsAllowed()
        {
            HttpContext context = await Preflight(app => app.UseCrossOriginResource(), "http://any.test");

            Assert.Equal(StatusCodes.Status204NoContent, context.Response.StatusCode);
            Assert.Equal("*", context.Response.Headers.AccessControlAllowOrigin);
        }

        [Fact]
        public async Task OnlyListedOriginsAreAllowed()
        {
            // The preflight asks for PUT, which is in the third list, so only the origin decides
            // the outcome.
            Action<IApplicationBuilder> useCors = app => app.UseCrossOriginResource(
                new List<string> { "http://listed.test" }, new List<string>(), new List<string> { "PUT" });

            HttpContext listed = await Preflight(useCors, "http://listed.test");
            HttpContext other = await Preflight(useCors, "http://other.test");

            Assert.Equal("http://listed.test", listed.Response.Headers.AccessControlAllowOrigin);
            // An unlisted origin gets no allow header at all, not a different value.
            Assert.False(other.Response.Headers.ContainsKey("Access-Control-Allow-Origin"));
        }
    }
}
