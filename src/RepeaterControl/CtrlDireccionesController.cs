/*
 * Registers with the Repeater a controller that pairs the RepeaterControlGrid control with
 * Direcciones entities.
 */
using JA.Framework.UIControls;
using JA.Framework.UIControls.RepeaterGrid;
using TestUI.DTO;

namespace TestUI.Main.RepeaterControl
{
    public class CtrlDireccionesController : AbstractRepeaterDTOController
    {
        /// <summary>
        /// Each call adds a new controller instance to the Repeater.
        /// </summary>
        public static void ClassInitialization()
        {
            Repeater.AddItemController( new CtrlDireccionesController() );
        }

        public CtrlDireccionesController()
            : base( typeof( RepeaterControlGrid ), typeof( Direcciones ) )
        {
        }
    }
}
