/*
 * Declares one contract: given a user id string, return that user's UserAction entries.
 */
using System;
using System.Collections.Generic;
using Elk.Core;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Mvc.ModelBinding;

namespace Elk.AspNetCore.Mvc
{
    public interface IUserActionProvider
    {
        /// <summary>
        /// Nothing here defines the result for null or unknown ids.
        /// </summary>
        List<UserAction> Get(String userId);
    }
}
