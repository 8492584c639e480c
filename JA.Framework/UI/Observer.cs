using JA.Framework.DTO;
using JA.Framework.UIControls;

namespace JA.Framework.UI.Resources.Observer
{
    /// <summary>
    /// Told by a screen what it stored (Add for a new entity, Update otherwise) or deleted (Delete).
    /// </summary>
    public interface IObserver
    {
        void Notify(IPersistent entity, EnumRepeaterAction action);
    }
}
