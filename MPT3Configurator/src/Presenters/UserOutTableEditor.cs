namespace MPT3Configurator.Presenters
{
    using LightUIFramework.Commands;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Editor for the user output table, with read and write toolbar buttons bound to the shared
    /// "Command148" commands. The presenter shows X in % and Y in mA.
    /// </summary>
    internal class UserOutTableEditor : UserTableEditor
    {
        public UserOutTableEditor()
        {
            LabelX = "In [%]";
            LabelY = "Out [mA]";
            this.Text = "User Output Table Editor";
            CommandsManager.Commands["Command148 Read"].AddInvoker(toolStripButtonRead);
            CommandsManager.Commands["Command148 Add"].AddInvoker(toolStripButtonWrite);
        }

        protected override void Dispose(bool disposing)
        {
            // Invokers must be removed before disposal so the shared commands keep no references
            // to disposed buttons.
            CommandsManager.Commands["Command148 Read"].RemoveInvoker(toolStripButtonRead);
            CommandsManager.Commands["Command148 Add"].RemoveInvoker(toolStripButtonWrite);
            base.Dispose(disposing);
        }
    }
}
