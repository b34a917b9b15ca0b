/*
 * Checks a loaded UserRightsConfiguration as an extension method. It throws ArgumentNullException
 * for a null argument; otherwise it runs every check and collects the results as flags, so one
 * exception reports all problems together.
 */
using System;

namespace Landalia.AccessConfigXml
{
    public static class UserRightsConfigurationValidator
    {
        /// <summary>
        /// Validates a UserRightsConfiguration object.
        /// </summary>
        /// <param name="userRightsConfiguration">Object to validate.</param>
        public static void Validate(this UserRightsConfiguration userRightsConfiguration)
        {
            // Flags are combined with |=, so for example a file with no descriptors that has also
            // expired gives NoDescriptors | Expired.
            UserRightsConfigurationException.Failure failure = UserRightsConfigurationException.Failure.None;

            if (userRightsConfiguration == null)
            {
                throw new ArgumentNullException("userRightsConfiguration");
            }

            if (userRightsConfiguration.Descriptors == null)
            {
                failure |= UserRightsConfigurationException.Failure.NoDescriptors;
            }
            
            if (userRightsConfiguration.SerialNumbers == null)
            {
                failure |= UserRightsConfigurationException.Failure.NoSerialNumbers;
            }

            // The attribute is date-only, so ValidBefore holds midnight and counts as expired from
            // the start of that day.
            if (userRightsConfiguration.ValidBefore < DateTime.Now)
            {
                failure |= UserRightsConfigurationException.Failure.Expired;
            }

            // A null ValidFrom means no start date, so this check is skipped.
            if (userRightsConfiguration.ValidFrom != null && DateTime.Now < userRightsConfiguration.ValidFrom)
            {
                failure |= UserRightsConfigurationException.Failure.NotYetValid;
            }

            // Nothing is thrown when no flag was set.
            if (failure != UserRightsConfigurationException.Failure.None)
            {
                throw new UserRightsConfigurationException(failure);
            }
        }
    }
}
