/*
 * Declares the authorization contracts: modules, permitted actions, users, and the login, user and
 * licence controllers, plus the company and licence data records. A login controller holds at most
 * one user controller. That user controller pairs the logged-in user with the modules controller
 * and the auth controller that decide what the user may do. Being logged in means exactly that a
 * user controller is held. Licence data bundles the company info with an installation code, a
 * serial and a first-run date.
 */
using System;
using System.Collections.Generic;
using JA.Framework.DTO;

namespace JA.Framework.Authorizations
{
    public enum AuthActions { Add, Edit, Update, Delete, Print, SaveAs, CustomAction1, CustomAction2, CustomAction3 }

    public interface IModule
    {
        Guid Id { get; }
    }

    public interface IModulesController
    {
        /// <summary>The module that holds dtoType, or null.</summary>
        IModule GetModuleOf(Type dtoType);
    }

    /// <summary>
    /// Adds a Modules list to the look-up contract and leaves GetModuleOf to subclasses.
    /// </summary>
    public abstract class AbstractModulesController : IModulesController
    {
        public abstract IList<IModule> Modules { get; }
        public abstract IModule GetModuleOf(Type dtoType);
    }

    public interface IUser
    {
        string UserName { get; }
        bool IsSuperUser { get; }
        /// <summary>
        /// Roles is an EntityList, so its IndexOf, Contains and Remove find a role by the role
        /// entity or by its Id.
        /// </summary>
        EntityList Roles { get; }
    }

    public interface IAuthController
    {
        bool CanDoAction(IModule module, AuthActions action);
        bool CanDoAction(IUser user, IModule module, AuthActions action);
    }

    public interface IUserController
    {
        IUser User { get; }
        IModulesController ModulesController { get; }
        IAuthController AuthController { get; }
    }

    public abstract class AbstractUserController : IUserController
    {
        /// <summary>
        /// Set once by the constructor, which stores whatever it is given, null included.
        /// </summary>
        private readonly IUser _user;

        protected AbstractUserController(IUser user)
        {
            _user = user;
        }

        public IUser User
        {
            get { return _user; }
        }

        public abstract IModulesController ModulesController { get; }
        public abstract IAuthController AuthController { get; }
    }

    public interface ILoginController
    {
        bool IsLogged { get; }
        IUserController UserController { get; }
        bool LogIn();
        bool LogOut();
    }

    public abstract class AbstractLoginController : ILoginController
    {
        /// <summary>
        /// Null while nobody is logged in; IsLogged and UserController both read this one field.
        /// </summary>
        private IUserController _userController;

        public bool IsLogged
        {
            get { return _userController != null; }
        }

        public IUserController UserController
        {
            get { return _userController; }
        }

        /// <summary>Asks for a user; true when one logged in, false (nothing changed) otherwise.</summary>
        public bool LogIn()
        {
            // A null result leaves any earlier user controller in place, so a failed LogIn does
            // not log out a user who is already logged in.
            IUserController userController = BuildUserController();
            if (userController == null)
                return false;
            _userController = userController;
            return true;
        }

        public bool LogOut()
        {
            // Always succeeds, even when nobody was logged in.
            _userController = null;
            return true;
        }

        /// <summary>The controller of the user who logged in, or null when nobody did.</summary>
        protected abstract IUserController BuildUserController();
    }

    public interface ILicenceController
    {
        bool IsFull { get; }
        string InstallationCode { get; }
        /// <summary>Reads the licence, asking the company data on the first run; may throw the licence exceptions.</summary>
        void Initialize();
        void EditCompanyInfo();
        bool EnterSerial(string serial);
        /// <summary>Whether new entities of dtoTypes may stay stored; asked once they are written, before they are committed.</summary>
        bool CanStoreNew(IEnumerable<Type> dtoTypes);
    }
}

namespace JA.Framework.Authorizations.Data
{
    public interface ICompanyInfo
    {
        string Name { get; set; }
        string Address { get; set; }
        string Phone { get; set; }
        string Fax { get; set; }
        string Web { get; set; }
        string EMail { get; set; }
        bool IsValid();
    }

    public class CompanyInfo : ICompanyInfo
    {
        public string Name { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Web { get; set; }
        public string EMail { get; set; }

        /// <summary>Valid once a name is given.</summary>
        public bool IsValid()
        {
            // Whitespace-only names are invalid: "  " trims to length 0.
            return Name != null && Name.Trim().Length > 0;
        }

        public CompanyInfo Clone()
        {
            // Shallow copy; every property is a string, so assigning on the clone leaves the
            // original unchanged.
            return (CompanyInfo)MemberwiseClone();
        }
    }

    /// <summary>What the licence file holds.</summary>
    public class LicenceData
    {
        public CompanyInfo Company { get; set; }
        public string InstallationCode { get; set; }
        public string Serial { get; set; }
        public DateTime FirstRun { get; set; }
    }
}
