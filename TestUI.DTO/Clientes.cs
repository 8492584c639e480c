/*
 * Defines the client entity and its two lookup types. Clientes holds text fields, references to a
 * ClienteTipos and a ClienteCategorias, and three owned lists of addresses, phones and e-mails.
 * Each list is created with the entity and exposed read-only. Clientes and ClienteCategorias each
 * keep one static metadata object whose fields each describe one property; ClienteTipos has none.
 */
using System;
using JA.Framework.DTO;
using JA.Framework.DTO.Metadata;

namespace TestUI.DTO
{
    public class Clientes : DTOBase
    {
        /// <summary>
        /// The metadata object is static, so GetMetadata returns the same object for every call and
        /// every instance.
        /// </summary>
        private static readonly ClientesMetadata _metadata = new ClientesMetadata();

        public string Codigo { get; set; }
        public string Nombre { get; set; }
        public string Apellido { get; set; }
        public string RazonSocial { get; set; }
        public string CUIT { get; set; }
        public string CUIL { get; set; }
        public ClienteTipos ClienteTipo { get; set; }
        public ClienteCategorias ClienteCategoria { get; set; }
        /// <summary>
        /// A readonly field created per instance means the list is never null and cannot be
        /// replaced; callers change only its contents.
        /// </summary>
        private readonly EntityList _direcciones = new EntityList(typeof(Direcciones));
        [Owned]
        public EntityList Direcciones { get { return _direcciones; } }
        private readonly EntityList _telefonos = new EntityList(typeof(Telefonos));
        [Owned]
        public EntityList Telefonos { get { return _telefonos; } }
        private readonly EntityList _eMails = new EntityList(typeof(EMails));
        [Owned]
        public EntityList EMails { get { return _eMails; } }

        public static ClientesMetadata GetMetadata()
        {
            return _metadata;
        }

        public class ClientesMetadata
        {
            /// <summary>
            /// These strings name properties of Clientes, so renaming a property also means
            /// changing its string here.
            /// </summary>
            public readonly IDTOPropertyMetadata Codigo = new DTOPropertyMetadata(typeof(Clientes), "Codigo", true);
            public readonly IDTOPropertyMetadata Nombre = new DTOPropertyMetadata(typeof(Clientes), "Nombre", false);
            public readonly IDTOPropertyMetadata Apellido = new DTOPropertyMetadata(typeof(Clientes), "Apellido", false);
            public readonly IDTOPropertyMetadata RazonSocial = new DTOPropertyMetadata(typeof(Clientes), "RazonSocial", false);
            public readonly IDTOPropertyMetadata CUIT = new DTOPropertyMetadata(typeof(Clientes), "CUIT", false);
            public readonly IDTOPropertyMetadata CUIL = new DTOPropertyMetadata(typeof(Clientes), "CUIL", false);
            /// <summary>
            /// ClienteTipo and ClienteCategoria hold entities, so ControlManager binds them to a
            /// ComboBoxLabel by the referenced entity's Id.
            /// </summary>
            public readonly IDTOPropertyMetadata ClienteTipo = new DTOPropertyMetadata(typeof(Clientes), "ClienteTipo", false);
            public readonly IDTOPropertyMetadata ClienteCategoria = new DTOPropertyMetadata(typeof(Clientes), "ClienteCategoria", false);
        }
    }

    public class ClienteTipos : DTOBase
    {
        /// <summary>
        /// Fixed Ids, the same on every run, for two specific records of this type.
        /// </summary>
        public static readonly Guid ID_PERSONAFISICA = new Guid("6a1f2b10-0000-4000-8000-000000000001");
        public static readonly Guid ID_PERSONAJURIDICA = new Guid("6a1f2b10-0000-4000-8000-000000000002");

        public string Descripcion { get; set; }
        public bool EsDefault { get; set; }
    }

    public class ClienteCategorias : DTOBase
    {
        private static readonly ClienteCategoriasMetadata _metadata = new ClienteCategoriasMetadata();

        public string Descripcion { get; set; }
        public bool EsDefault { get; set; }

        public static ClienteCategoriasMetadata GetMetadata()
        {
            return _metadata;
        }

        public class ClienteCategoriasMetadata
        {
            /// <summary>
            /// Descripcion is the only property here built with true as the third argument;
            /// EsDefault uses false.
            /// </summary>
            public readonly IDTOPropertyMetadata Descripcion = new DTOPropertyMetadata(typeof(ClienteCategorias), "Descripcion", true);
            public readonly IDTOPropertyMetadata EsDefault = new DTOPropertyMetadata(typeof(ClienteCategorias), "EsDefault", false);
        }
    }
}
