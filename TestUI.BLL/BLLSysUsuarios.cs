/*
 * Business logic for SysUsuarios, with a lookup that scans all stored users for an exact match on
 * both user name and password.
 */
using JA.Framework.Authorizations;
using JA.Framework.BLL;
using TestUI.DTO;

namespace TestUI.BLL
{
    public class BLLSysUsuarios : BLLPersistent
    {
        public BLLSysUsuarios() : base(typeof(SysUsuarios)) { }

        /// <summary>The user with that user name and password, or null.</summary>
        public IUser GetUserByUserNameAndPassword(string userName, string password)
        {
            foreach (SysUsuarios user in List())
                if (user.UserName == userName && user.Password == password)
                    return user;
            return null;
        }
    }
}
