/*
 * Declares the update-check step as a SequentialChildExecutionController over the given checker
 * types, adding nothing of its own beyond the Key constant.
 */
using SYDENOR.Common.Settings;
using System;
using System.Collections.Generic;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Shared;
using ControllerFactory = BRITEVEX.AutofacExtensions.Factories.ControllerFactory;

namespace BRITEVEX.Arena.Init
{
    public class UpdateCheckController : SequentialChildExecutionController
    {
        public const string Key = "UpdateCheckController";

        public UpdateCheckController(IEnumerable<Type> updateCheckers, ControllerFactory controllerFactory) : base(updateCheckers, controllerFactory)
        {
        }
    }
}
