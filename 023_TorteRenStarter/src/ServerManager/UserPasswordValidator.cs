/*
 * Checks OPC UA user-name tokens and turns them into UserIdentity objects with scope ids and an
 * administrator flag. ValidateUser rejects an empty name and passes to LogonUser. LogonUser first
 * tries a few fixed local account names, which are only accepted for sessions that pass
 * IsLocalAccessAllowed. Any other name goes to a Windows logon, and the Windows groups the account
 * belongs to decide its scopes. TranslateWindowsNames turns each scope number into the group name
 * that the principal is checked against.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;
using JetBrains.Annotations;
using TorteRen.Core.Trace;
using TorteRen.Framework.Components.ServerManager;
using TorteRen.Framework.UserAccess;
using NormeTra.UaBase;
using NormeTra.UaServer;
using WindowsIdentity = System.Security.Principal.WindowsIdentity;

namespace TorteRen.Starter.ServerManager
{
    internal class UserPasswordValidator : IUserValidator<UserNameIdentityToken>
    {
        private const string RolePrefix = "OpcRole";
        private const string UserPrefix = "OpcUa";

        /// <summary>
        /// Throws when application is null; nothing else is kept from it.
        /// </summary>
        public UserPasswordValidator([NotNull] ApplicationInstanceBase application)
        {
            if (application == null)
            {
                throw new ArgumentNullException(nameof (application));
            }
        }

        public Type SupportedTokenType => typeof(UserNameIdentityToken);

        /// <summary>
        /// Subtypes of UserNameIdentityToken are accepted too, not just the exact type.
        /// </summary>
        public bool SupportTokenType(Type type)
        {
            return typeof(UserNameIdentityToken).IsAssignableFrom(type);
        }

        public UserIdentity ValidateUser(UserNameIdentityToken userNameToken, Session session)
        {
            // A null or empty user name is rejected before any platform check or logon is tried.
            if (string.IsNullOrEmpty(userNameToken.UserName))
            {
                throw new StatusException(StatusCodes.BadIdentityTokenInvalid);
            }

            return LogonUser(userNameToken, session);
        }

        /// <summary>
        /// Returns the Windows group name for a scope and sets a default account name through the
        /// out parameter. For scope 1 the group is RolePrefix followed by the name of
        /// WellKnownScopes value 1. The additional scopes use their enum name with no prefix. A
        /// scope that matches none of the cases throws ArgumentOutOfRangeException.
        /// </summary>
        private static string TranslateWindowsNames(int scope, out string defaultUserName)
        {
            string str;
            switch (scope)
            {
                // Scope 3 gets a fixed default user name instead of UserPrefix plus the enum name.
                case 3:
                    defaultUserName = "OpcUaConfigAdmin";
                    str = UserPasswordValidator.RolePrefix + ((WellKnownScopes) scope).ToString();
                    break;
                case 1:
                    defaultUserName = UserPasswordValidator.UserPrefix + ((WellKnownScopes) scope).ToString();
                    str = UserPasswordValidator.RolePrefix + ((WellKnownScopes) scope).ToString();
                    break;
                case 2:
                    defaultUserName = UserPasswordValidator.UserPrefix + ((WellKnownScopes) scope).ToString();
                    str = UserPasswordValidator.RolePrefix + ((WellKnownScopes) scope).ToString();
                    break;
                case 4:
                    defaultUserName = UserPasswordValidator.UserPrefix + ((WellKnownScopes) scope).ToString();
                    str = UserPasswordValidator.RolePrefix + ((WellKnownScopes) scope).ToString();
                    break;
                case 5:
                    defaultUserName = UserPasswordValidator.UserPrefix + ((WellKnownScopes) scope).ToString();
                    str = UserPasswordValidator.RolePrefix + ((WellKnownScopes) scope).ToString();
                    break;
                case (int) AdditionalScopes.OpcRoleLandaliaTechPackage:
                    defaultUserName = "TechPackageUser";
                    str = AdditionalScopes.OpcRoleLandaliaTechPackage.ToString();
                    break;
                case (int) AdditionalScopes.OpcRoleExternalTechPackage:
                    defaultUserName = "TechPackageUser";
                    str = AdditionalScopes.OpcRoleExternalTechPackage.ToString();
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof (scope), (object) scope, (string) null);
            }

            return str;
        }

        /// <summary>
        /// Both checks must pass. The client certificate's common name must contain one of the two
        /// markers, and the endpoint URL must start with the fixed loopback address. A session with
        /// no certificate or no common name returns false straight away. A "SmartHMI" certificate
        /// on any other endpoint also returns false.
        /// </summary>
        private static bool IsLocalAccessAllowed(Session session)
        {
            ICertificate certificate = session.ClientCertificate;
            string str = certificate == null ? null : certificate.CommonName;
            // Because && binds tighter than ||, the last part only fails when the name contains
            // neither marker.
            if (certificate == null || str == null || !str.Contains(string.Intern("LANDALIA.OPC_UA_Publisher")) && !str.Contains("SmartHMI"))
            {
                return false;
            }

            return session.SessionDiagnostics.SessionDiagnostics.EndpointUrl.StartsWith(string.Intern("opc.tcp://127.0.0.1:4841"));
        }

        /// <summary>
        /// Returns null when the session is not local or the name matches none of the three
        /// accounts. LogonUser then goes on to the Windows logon. A matching name is accepted on
        /// the name and the session check alone, without a Windows logon.
        /// </summary>
        private UserIdentity LogOnLocalUser(UserNameIdentityToken identity, Session session)
        {
            if (!IsLocalAccessAllowed(session))
            {
                return (UserIdentity) null;
            }

            // Names are compared with string.Equals, so case must match exactly.
            if (identity.UserName.Equals("LocalPublisher"))
            {
                return new UserIdentity((UserIdentityToken) identity, true)
                {
                    ScopeIds = {
                        100U,
                        101U
                    }
                };
            }

            if (identity.UserName.Equals("LocalLandalia"))
            {
                return new UserIdentity((UserIdentityToken) identity, true)
                {
                    ScopeIds = {
                        100U
                    },
                    IsAdministrator = true
                };
            }

            if (identity.UserName.Equals("LocalObserver"))
            {
                // Unlike the two accounts above, this one is created with the second constructor
                // argument false and is not made an administrator.
                return new UserIdentity((UserIdentityToken) identity, false)
                {
                    ScopeIds = {
                        5U,
                        101U
                    }
                };
            }

            return (UserIdentity) null;
        }

        /// <summary>
        /// Runs only on Windows, since it needs advapi32 and Windows principals.
        /// </summary>
        private UserIdentity LogonUser(UserNameIdentityToken identity, Session session)
        {
            if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                throw new PlatformNotSupportedException("The Logon is only supported for Windows!");
            }

            // Local accounts are tried first, so a match here skips the Windows password check.
            UserIdentity userIdentity = this.LogOnLocalUser(identity, session);
            if (userIdentity != null)
            {
                return userIdentity;
            }

            IntPtr token = IntPtr.Zero;
            // Calls the Win32 logon with an empty domain and the token's decrypted password.
            // SetLastError on the import lets GetLastWin32Error below read the failure reason.
            if (!Win32.LogonUser(identity.UserName, string.Empty, identity.DecryptedPassword, 3, 0, out token))
            {
                Win32Exception win32Exception = new Win32Exception(Marshal.GetLastWin32Error());
                LandaliaLogger.Error((Exception) win32Exception, "Login failed for user " + identity.UserName + ": " + win32Exception.Message);
                // The Win32 detail goes only to the log. The client gets a status exception with
                // the fixed code and the user name.
                throw new StatusException(2149515264U, "Login failed for user: {0}", identity.UserName);
            }

            // The identity built from the logon token is disposed once the group checks end. Only
            // the UserIdentity built inside the block is returned.
            using (WindowsIdentity ntIdentity = new WindowsIdentity(token, "WindowsAuthentication", WindowsAccountType.Normal, true))
            {
                WindowsPrincipal windowsPrincipal = new WindowsPrincipal(ntIdentity);
                userIdentity = new UserIdentity((UserIdentityToken) identity, false);
                string defaultUserName;
                // Each group check adds its scopes on its own, so one account can collect several.
                // The same id, such as 5 or 0, can be added by more than one group.
                if (windowsPrincipal.IsInRole(TranslateWindowsNames(1, out defaultUserName)))
                {
                    userIdentity.ScopeIds.Add(1U);
                    userIdentity.IsAdministrator = true;
                }

                if (windowsPrincipal.IsInRole(TranslateWindowsNames(3, out defaultUserName)))
                {
                    userIdentity.ScopeIds.Add(3U);
                    userIdentity.ScopeIds.Add(5U);
                    userIdentity.IsAdministrator = true;
                }

                if (windowsPrincipal.IsInRole(TranslateWindowsNames(5, out defaultUserName)))
                {
                    userIdentity.ScopeIds.Add(5U);
                    userIdentity.ScopeIds.Add(0U);
                }

                if (windowsPrincipal.IsInRole(TranslateWindowsNames(4, out defaultUserName)))
                {
                    userIdentity.ScopeIds.Add(4U);
                    userIdentity.ScopeIds.Add(0U);
                }

                if (windowsPrincipal.IsInRole(TranslateWindowsNames(2, out defaultUserName)))
                {
                    userIdentity.ScopeIds.Add(2U);
                    userIdentity.IsAdministrator = true;
                }

                // The tech-package checks run last. When the session is local they set
                // IsAdministrator back to false, even if an earlier group set it to true. Changing
                // this order changes which users end up as administrators.
                if (windowsPrincipal.IsInRole(TranslateWindowsNames((int) AdditionalScopes.OpcRoleLandaliaTechPackage, out defaultUserName)))
                {
                    if (IsLocalAccessAllowed(session))
                    {
                        userIdentity.ScopeIds.Add((uint) AdditionalScopes.OpcRoleLandaliaTechPackage);
                        userIdentity.IsAdministrator = false;
                    }
                    else
                    {
                        LandaliaLogger.Warning(string.Format("User is in the specified role, but the access is not from a local client or the application certificate is not correct. role: {0}", (object) AdditionalScopes.OpcRoleLandaliaTechPackage));
                    }
                }

                if (windowsPrincipal.IsInRole(TranslateWindowsNames((int) AdditionalScopes.OpcRoleExternalTechPackage, out defaultUserName)))
                {
                    if (IsLocalAccessAllowed(session))
                    {
                        userIdentity.ScopeIds.Add((uint) AdditionalScopes.OpcRoleExternalTechPackage);
                        userIdentity.IsAdministrator = false;
                    }
                    else
                    {
                        LandaliaLogger.Warning(string.Format("User is in the specified role, but the access is not from a local client or the application certificate is not correct. role: {0}", (object) AdditionalScopes.OpcRoleExternalTechPackage));
                    }
                }

                // An account in none of the groups still logs on, with no scopes and
                // IsAdministrator false.
                return userIdentity;
            }
        }

        /// <summary>
        /// Holds the P/Invoke declaration for the Windows logon call used by LogonUser.
        /// </summary>
        private static class Win32
        {
            [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
            public static extern bool LogonUser(
                string lpszUsername,
                string lpszDomain,
                string lpszPassword,
                int dwLogonType,
                int dwLogonProvider,
                out IntPtr phToken);
        }
    }
}
