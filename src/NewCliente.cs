using JA.Framework.DTO;
using JA.Framework.BLL;
using TestUI.DTO;

namespace TestUI.Main
{
    /// <summary>
    /// Esta clase es un ejemplo sólo a los fines de mostrar como hacer una clase que extienda a un DTO 
    /// de negocios definido en este acaso en TestUI.DTO. La misma se utiliza en el ejemplo de la aplicación 
    /// TestUI que searma en la solución definida en JA.Framework.sln
    /// </summary>
    public class NewCliente : Clientes
	{
		/// <summary>
		/// Adds nothing to Clientes; it only chains to the base constructor.
		/// </summary>
		public NewCliente () : base ()
		{
		}
	}
}
