/*
 * A user controller that also acts as its own IAuthController. It decides whether a user may
 * perform an action on a module by looking at the user's roles. Both explicit CanDoAction
 * overloads route to DoCanDoAction, and the overload without a user uses the current User. Super
 * users and super roles are allowed at once. Otherwise each role linked to the module grants
 * through its EsVisible or EsSoloLectura flag, and the grants are OR-ed across roles. The modules
 * controller is created on first read.
 */
using JA.Framework.Authorizations;
using JA.Framework.Resources.Exceptions;
using System;
using TestUI.DTO;


namespace TestUI.Main.Auth
{
    public class UserController : AbstractUserController, IAuthController
    {
        private IModulesController _modulesController;


        #region Constructor
        public UserController(IUser user)
            : base (user)
        {
        }
        #endregion

        #region IUserController Membres

        public override IModulesController ModulesController
        {
            get
            {
                // Created on the first read and reused on every later read.
                if (_modulesController == null)
                {
                    _modulesController = new ModulesController();
                }
                return _modulesController;
            }
        }

        public override IAuthController AuthController
        {
            get
            {
                // Returns this, so permission checks go through the explicit IAuthController
                // members below.
                return this;
            }
        }
        #endregion

        #region IAuthController Interface
        bool IAuthController.CanDoAction(IModule module, AuthActions action)
        {
            return DoCanDoAction(User, module, action);
        }

        bool IAuthController.CanDoAction(IUser user, IModule module, AuthActions action)
        {
            return DoCanDoAction(user, module, action);
        }

        /// <summary>
        /// A null user or module throws InvalidNullParameterException before any role is read.
        /// </summary>
        private bool DoCanDoAction(IUser user, IModule module, AuthActions action)
        {
            if (user == null)
                throw new InvalidNullParameterException("user");
            if (module == null)
                throw new InvalidNullParameterException("module");

            //El superuser puede hacer cualquier cosa!
            if (user.IsSuperUser)
                return true;

            //Comenzamos suponiendo que no puede realizar la acción
            bool result = false;

            //Buscamos en los roles de este usuario
            foreach (SysRoles rol in user.Roles)
            {
                //Si es un superrol, permitimos hacer cualquier cosa
                if (rol != null && rol.IsSuperRole)
                    return true;

                //Buscamos en la lisa de relaciones de este rol
                int idx = rol.RolesModulosRel.IndexOf(module);
                // A negative index means this role has no relation for the module, so it adds
                // nothing.
                if (idx >= 0)
                {
                    SysRolesModulosRel rel = rol.RolesModulosRel[idx] as SysRolesModulosRel;
                    if (rel == null)
                        throw new InvalidReturnedValueException(rol, "RolesModulosRel[idx]");

                    // Add and CustomAction1 need a visible module, and every other listed action
                    // needs it not to be read-only. For example, with one read-only role and one
                    // writable role, Edit gives false | true = true.
                    switch (action)
                    {
                        case AuthActions.Add:
                            result |= rel.EsVisible;
                            break;
                        case AuthActions.CustomAction1:
                            result |= rel.EsVisible;
                            break;
                        case AuthActions.CustomAction2:
                            result |= !rel.EsSoloLectura;
                            break;
                        case AuthActions.CustomAction3:
                            result |= !rel.EsSoloLectura;
                            break;
                        case AuthActions.Delete:
                            result |= !rel.EsSoloLectura;
                            break;
                        case AuthActions.Edit:
                            result |= !rel.EsSoloLectura;
                            break;
                        case AuthActions.Print:
                            result |= !rel.EsSoloLectura;
                            break;
                        case AuthActions.Update:
                            result |= !rel.EsSoloLectura;
                            break;

                        // An action not listed here returns false at once, discarding any grant
                        // from roles checked earlier.
                        default: return false;
                    }
                }
            }

            // Stays false when no role has a relation for the module, including a user with no
            // roles.
            return result;
        }
        #endregion

    }
}
