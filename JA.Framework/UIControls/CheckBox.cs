namespace JA.Framework.UIControls
{
    /// <summary>The check box that ControlManager binds to a bool property.</summary>
    public class CheckBox : System.Windows.Forms.CheckBox
    {
    }
}
