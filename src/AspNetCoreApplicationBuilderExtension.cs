/*
 * Registers CORS middleware on the request pipeline, either fully open or narrowed by
 * caller-supplied origin, header and method lists, where a null list leaves that part of the
 * policy open.
 */
using Microsoft.AspNetCore.Builder;
using System.Collections.Generic;

namespace Elk.AspNetCore.Mvc
{
    public static class AspNetCoreApplicationBuilderExtension
    {
        /// <summary>
        /// allow any origin header method
        /// </summary>
        /// <param name="app"></param>
        public static void UseCrossOriginResource(this IApplicationBuilder app)
        {
            // A call with no extra arguments binds here, as C# prefers the overload that needs no
            // omitted optional parameters; the effect equals passing three nulls to the list
            // overload.
            app.UseCors(corsPolicyBuilder =>
            {
                corsPolicyBuilder.AllowAnyHeader();
                corsPolicyBuilder.AllowAnyMethod();
                corsPolicyBuilder.AllowAnyOrigin();
            });
        }

        /// <summary>
        /// can allow cors policy as you wish
        /// </summary>
        /// <param name="app"></param>
        /// <param name="domains"></param>
        /// <param name="headers"></param>
        /// <param name="methods"></param>
        public static void UseCrossOriginResource(this IApplicationBuilder app
            , List<string> domains = null, List<string> headers = null, List<string> methods = null)
        {
            app.UseCors(corsPolicyBuilder =>
            {
                // Discards let each ternary choose one builder call; an empty list is not null, so
                // it becomes an empty array rather than opening that part of the policy.
                _ = domains == null ? corsPolicyBuilder.AllowAnyOrigin() : corsPolicyBuilder.WithOrigins(domains.ToArray());
                _ = headers == null ? corsPolicyBuilder.AllowAnyHeader() : corsPolicyBuilder.WithHeaders(headers.ToArray());
                _ = methods == null ? corsPolicyBuilder.AllowAnyMethod() : corsPolicyBuilder.WithMethods(methods.ToArray());
            });
        }

    }
}
