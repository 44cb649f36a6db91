/*
 * A table editor for user sensor tables that labels its axes with the given units and binds its
 * toolbar read and write buttons to shared commands.
 */
namespace MPT3Configurator.Presenters
{
    using LightUIFramework.Commands;
    using System.ComponentModel;
    using System.Windows.Forms;

    internal class UserSensorTableEditor : UserTableEditor
    {
        /// <summary>
        /// For example, units "mV" and "°C" produce the labels "In [mV]" and "Out [°C]".
        /// </summary>
        public UserSensorTableEditor(string xUnit, string yUnit)
        {
            LabelX = "In [" + xUnit + "]";
            LabelY = "Out [" + yUnit + "]";
            this.Text = "User Sensor Table Editor";
            CommandsManager.Commands["Command149 Read"].AddInvoker(toolStripButtonRead);
            CommandsManager.Commands["Command149 Add"].AddInvoker(toolStripButtonWrite);
        }

        /// <summary>
        /// The invokers added in the constructor are removed before base disposal, so the shared
        /// commands stop referring to these buttons.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            CommandsManager.Commands["Command149 Read"].RemoveInvoker(toolStripButtonRead);
            CommandsManager.Commands["Command149 Add"].RemoveInvoker(toolStripButtonWrite);
            base.Dispose(disposing);
        }
    }
}
