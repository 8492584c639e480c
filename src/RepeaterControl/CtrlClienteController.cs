/*
 * The static ClassInitialization registers with Repeater a controller that pairs the CtrlCliente
 * control type with the Clientes entity type.
 */
using TestUI.DTO;
using JA.Framework.UIControls;

namespace TestUI.Main.RepeaterControl
{
	public class CtrlClienteController : AbstractRepeaterDTOController
	{
		public static void ClassInitialization()
		{
			Repeater.AddItemController(new CtrlClienteController());
		}

		public CtrlClienteController()
		: base(typeof(CtrlCliente), typeof(Clientes)) {}

	}
}
