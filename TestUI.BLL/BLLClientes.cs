/*
 * Business logic for Clientes: a BLLPersistent bound to that type.
 */
using JA.Framework.BLL;
using TestUI.DTO;

namespace TestUI.BLL
{
    public class BLLClientes : BLLPersistent
    {
        public BLLClientes() : base(typeof(Clientes)) { }
    }
}
