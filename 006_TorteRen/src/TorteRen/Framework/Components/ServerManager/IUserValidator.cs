using System;
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Components.ServerManager
{
    /// <summary>
    /// Non-generic base for validation implementations.
    /// 
    /// Needed due to the design of the .NET OPC Framework. It is possible to work with immutable objects (like tokens) so they can be used
    /// to register a type to a validator. The framework can compare the given Type to the registered ones. Also m_identityTokenTypes is a private
    /// field, it might be necessary to override the constructor of the validator to define the supported types.
    /// </summary>
    /// <seealso cref="IUserValidator{T}" />
    public interface IUserValidator
    {
        /// <summary>
        /// Returns the <see cref="Type"/> of the <see cref="UserIdentityToken"/> that the respective <see cref="IUserValidator"/> was implemented for.
        /// </summary>
        Type SupportedTokenType { get; }

        /// <summary>
        /// Check if a given <see cref="Type"/> is supported by the validator.
        /// </summary>
        /// <param name="type">the type to compare the supported type of the validator with.</param>
        /// <returns>true if the type matches the supported type of the validator.</returns>
        bool SupportTokenType(Type type);
    }

    /// <summary>
    /// Implementation of a framework internal user validation.
    /// </summary>
    /// <typeparam name="T">The type of the token that will be available to perform validation checks.</typeparam>
    public interface IUserValidator<in T> : IUserValidator
        where T : UserIdentityToken
    {
        /// <summary>
        /// Validate a <see cref="UserIdentity"/> based on its token.
        /// </summary>
        /// <param name="userIdentity">The user token.</param>
        /// <param name="session">The session requesting the check.</param>
        /// <returns>The validated user identity.</returns>
        UserIdentity ValidateUser(T userIdentity, Session session);
    }
}
