/*
 * Adds User helpers. GetRole looks up the user's single UserRole row. Validation adds name and
 * password-confirmation checks on top of the entity's own validation.
 */
using System.Linq;
using Mercury.Framework;
using NHibernate.Linq;
using Forooshgah;

namespace Forooshgah
{
    public static class Extensions
    {
        public static SMERole GetRole(this User user)
        {
            // Fetch eager-loads Role. SingleOrDefault returns null when there is no row and throws
            // if the user has more than one.
            var userRole = ForooshgahContext.UserRole.Fetch(ur => ur.Role).SingleOrDefault(ur => ur.UserID == user.ID);
            if (userRole == null)
                return null;
            return userRole.Role;
        }

        public static void Validation(this User user, string confirmPassword)
        {
            user.Validate();
            user.SetPropertyError("Name", string.IsNullOrEmpty(user.Name) ? "Required" : null);
            user.SetPropertyError("Password", user.Password != confirmPassword ? "کلمه عبور و تکرار آن یکسان نمی باشد" : null);
        }
    }
}
