/*
 * Checks a domain user's password, then whether the user belongs to a given group, directly or
 * through nested groups. The password arrives encrypted and is decrypted before binding to the
 * domain. Bad credentials or a missing user or group return false, while errors from the directory
 * are wrapped in Osprey exceptions.
 */
namespace Osprey.Light.Services.Services
{
    using System;
    using System.DirectoryServices.AccountManagement;
    using System.Linq;
    using Osprey.Common;
    using Osprey.Common.DataContracts;

    public static class LDAPServices
    {
        public static bool ValidateCredentials(string username, string encryptedPassword, string domain, string groupName)
        {
            try
            {
                byte[] password;
                // If decryption fails, passwordString stays null and the checks below run without
                // a password.
                string passwordString = StringEncryption.DecryptString(encryptedPassword, out password)
                                            ? System.Text.Encoding.UTF8.GetString(password)
                                            : null;

                // The username goes to the context whenever an encrypted password was supplied at
                // all, even one that failed to decrypt.
                using (var context = new PrincipalContext(ContextType.Domain, domain, encryptedPassword != null ? username : null, passwordString))
                {
                    try
                    {
                        // Negotiate lets the directory choose Kerberos or NTLM; with no decrypted
                        // password the username is dropped as well.
                        if (context.ValidateCredentials(passwordString != null ? username : null, passwordString, ContextOptions.Negotiate))
                        {
                            using (var user = UserPrincipal.FindByIdentity(context, username))
                            {
                                if (user != null)
                                {
                                    try
                                    {
                                        using (var group = GroupPrincipal.FindByIdentity(context, groupName))
                                        {
                                            if (group != null)
                                            {
                                                // Both SamAccountName values are lowercased, so
                                                // "ABC" matches "abc"; GetMembers(true) expands
                                                // nested groups.
                                                return group.GetMembers(true).Any(member => member.SamAccountName.ToLower() == user.SamAccountName.ToLower());
                                            }

                                            return false;
                                        }
                                    }
                                    catch (Exception exp)
                                    {
                                        throw OspreyExceptionManager.CreateException(ElveTecExceptions.UserNotAuthorized, "User {0} not authorized to access instrument", exp, username);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception exp)
                    {
                        // This catch also receives the UserNotAuthorized exception thrown above,
                        // so a failed group lookup is wrapped again as UserAuthenticationFailed
                        // and once more by the outer catch.
                        throw OspreyExceptionManager.CreateException(ElveTecExceptions.UserAuthenticationFailed,  "User authentication failed for {0}", exp, username);
                    }
                }

                return false;
            }
            catch (Exception exp)
            {
                throw OspreyExceptionManager.CreateException(ElveTecExceptions.UserAuthenticationFailed2, "Failed to authenticate user {0}", exp, username);
            }
        }
    }
}
