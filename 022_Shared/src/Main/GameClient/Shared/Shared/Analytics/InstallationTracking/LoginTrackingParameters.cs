/*
 * Turns login tracking values into a UniformRequest. Subclasses add their own fields through the
 * AppendRequestFields hook first, and then the client type, link and guid fields are appended.
 */
using System;
using SYDENOR.Common.Dal.Model.UniformRequest;

namespace BRITEVEX.Shared.Analytics.InstallationTracking
{
    public abstract class LoginTrackingParameters
    {
        public string ClientType;
        public string Link;
        public string Guid;

        public UniformRequest ToUniformRequest()
        {
            // Only ClientType is checked here; Link and Guid go to WithField as they are, even
            // when null or empty.
            if (string.IsNullOrEmpty(ClientType))
            {
                throw new InvalidOperationException("ClientType is a required parameter. "
                                                    + "It cannot be empty.");
            }

            var request = new UniformRequest();
            AppendRequestFields(request);

            request
                .WithField("clientType", ClientType)
                .WithField("link", Link)
                .WithField("guid", Guid);

            return request;
        }

        /// <summary>
        /// Empty in the base, so a subclass that doesn't override it sends only the three common
        /// fields.
        /// </summary>
        protected virtual void AppendRequestFields(UniformRequest request)
        {
        }
    }
}
