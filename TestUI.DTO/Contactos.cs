/*
 * Defines the contact entities and the place hierarchy. Direcciones has text, a Localidades
 * reference and its own owned phone list. A Localidades points to a Provincias, which points to a
 * Paises, so an address reaches its country by following references. Only the three contact types
 * carry metadata, each through one static instance that GetMetadata returns.
 */
using JA.Framework.DTO;
using JA.Framework.DTO.Metadata;

namespace TestUI.DTO
{
    public class Direcciones : DTOBase
    {
        private static readonly DireccionesMetadata _metadata = new DireccionesMetadata();

        public string Valor { get; set; }
        public Localidades Localidad { get; set; }
        /// <summary>
        /// This phone list belongs to the address and is separate from the client's own Telefonos
        /// list.
        /// </summary>
        private readonly EntityList _telefonos = new EntityList(typeof(Telefonos));
        [Owned]
        public EntityList Telefonos { get { return _telefonos; } }

        public static DireccionesMetadata GetMetadata()
        {
            return _metadata;
        }

        public class DireccionesMetadata
        {
            public readonly IDTOPropertyMetadata Valor = new DTOPropertyMetadata(typeof(Direcciones), "Valor", true);
            /// <summary>
            /// Localidad holds an entity, not text, so a bound control carries its Id rather than a
            /// string.
            /// </summary>
            public readonly IDTOPropertyMetadata Localidad = new DTOPropertyMetadata(typeof(Direcciones), "Localidad", false);
        }
    }

    public class Telefonos : DTOBase
    {
        private static readonly TelefonosMetadata _metadata = new TelefonosMetadata();

        public string Valor { get; set; }

        public static TelefonosMetadata GetMetadata()
        {
            return _metadata;
        }

        public class TelefonosMetadata
        {
            public readonly IDTOPropertyMetadata Valor = new DTOPropertyMetadata(typeof(Telefonos), "Valor", true);
        }
    }

    public class EMails : DTOBase
    {
        private static readonly EMailsMetadata _metadata = new EMailsMetadata();

        public string Valor { get; set; }

        public static EMailsMetadata GetMetadata()
        {
            return _metadata;
        }

        public class EMailsMetadata
        {
            public readonly IDTOPropertyMetadata Valor = new DTOPropertyMetadata(typeof(EMails), "Valor", true);
        }
    }

    public class Localidades : DTOBase
    {
        public string Valor { get; set; }
        /// <summary>
        /// A Localidades links upward to its Provincias, and each Provincias links to its Paises.
        /// </summary>
        public Provincias Provincia { get; set; }
    }

    public class Provincias : DTOBase
    {
        public string Valor { get; set; }
        public Paises Pais { get; set; }
    }

    public class Paises : DTOBase
    {
        public string Valor { get; set; }
    }
}
