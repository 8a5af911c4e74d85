/*
 * Thrown when a configuration cannot be built into settings. UiConfigurator catches it to fall
 * back to the embedded config.
 */
using System;
using Core;

namespace BRITEVEX.Arena.UiConfigurations.Settings
{
   public class InvalidUiConfigurationException : AppException
   {
      public InvalidUiConfigurationException(string message) : base(message) { }
      public InvalidUiConfigurationException(string message, Exception inner) : base(message, inner) { }
   }
}
