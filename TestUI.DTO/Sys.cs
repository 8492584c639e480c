/*
 * Defines the system entities: the application, users, roles and modules. A user holds a list of
 * roles. A role holds an owned list of SysRolesModulosRel entries, each linking the role to a
 * module with visibility and read-only flags. A module holds a list of SysModulosDTO entries.
 * SysRolesModulosRel overrides Equals so that searches in a role's list can match it by module.
 */
using System;
using JA.Framework.Authorizations;
using JA.Framework.Config;
using JA.Framework.DTO;

namespace TestUI.DTO
{
    public class SysApplication : DTOBase, IConfiguration
    {
        public string Name { get; set; }
        public string Version { get; set; }
    }

    public class SysUsuarios : DTOBase, IUser
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public bool IsSuperUser { get; set; }
        /// <summary>
        /// Unlike RolesModulosRel on SysRoles, this roles list carries no Owned attribute.
        /// </summary>
        private readonly EntityList _roles = new EntityList(typeof(SysRoles));
        public EntityList Roles { get { return _roles; } }
    }

    public class SysRoles : DTOBase
    {
        public string Descripcion { get; set; }
        public bool IsSuperRole { get; set; }
        private readonly EntityList _rolesModulosRel = new EntityList(typeof(SysRolesModulosRel));
        [Owned]
        public EntityList RolesModulosRel { get { return _rolesModulosRel; } }
    }

    public class SysModulos : DTOBase, IModule
    {
        /// <summary>
        /// Fixed module Ids, the same on every run.
        /// </summary>
        public static readonly Guid ID_SYSTEM = new Guid("5b0c9e20-0000-4000-8000-000000000001");
        public static readonly Guid ID_CLIENTES = new Guid("5b0c9e20-0000-4000-8000-000000000002");
        public static readonly Guid ID_DATOSPOSTALES = new Guid("5b0c9e20-0000-4000-8000-000000000003");

        public string Descripcion { get; set; }
        private readonly EntityList _moduloSysModulosDTO = new EntityList(typeof(SysModulosDTO));
        /// <summary>The DTO types of the module, each by its FullName.</summary>
        public EntityList ModuloSysModulosDTO { get { return _moduloSysModulosDTO; } }
    }

    public class SysModulosDTO : DTOBase
    {
        public string Descripcion { get; set; }
    }

    /// <summary>
    /// A role's access to a module. In its role's list it is found by the module, or the module's
    /// Id, as well as by itself.
    /// </summary>
    public class SysRolesModulosRel : DTOBase
    {
        public SysRoles Rol { get; set; }
        public SysModulos Modulo { get; set; }
        public bool EsVisible { get; set; }
        public bool EsSoloLectura { get; set; }

        public override bool Equals(object obj)
        {
            // This instance matches itself, or any obj that its Modulo reports as equal. With a
            // null Modulo, only the same instance matches. The match is one-sided:
            // module.Equals(rel) runs the module's own Equals, not this one.
            return ReferenceEquals(this, obj) || (Modulo != null && Modulo.Equals(obj));
        }

        public override int GetHashCode()
        {
            // The hash comes from the base, not from Modulo, so a rel and its module need not
            // share a hash code. The module match only works for searches that call Equals
            // directly, not for hashed lookups.
            return base.GetHashCode();
        }
    }
}
