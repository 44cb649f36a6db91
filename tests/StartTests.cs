using System.Linq;
using System.Windows.Forms;
using LightUIFramework.Commands;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheLauncherBuildsTheMainWindowUnregisteredWithItsInputSectionSetUp()
    {
        App app = App.Instance;
        Assert.True(CommandsManager.Commands.ContainsKey("Read Conf"));
        Assert.NotNull(app.Service);
        app.Ui(() =>
        {
            TabControl tabs = app.Get<TabControl>("tabControl1");
            Assert.DoesNotContain(app.Get<TabPage>("tabPageService"), tabs.TabPages.Cast<TabPage>());
            Assert.DoesNotContain(app.Get<TabPage>("tabPageDebug"), tabs.TabPages.Cast<TabPage>());
            Assert.DoesNotContain(app.Get<TabPage>("tabPageMemoryDump"), tabs.TabPages.Cast<TabPage>());
            Assert.False(app.Get<ToolStripMenuItem>("commandsToolStripMenuItem").Available);
            Assert.EndsWith(" [Ver. 1.0.0]", app.Form.Text);
            // The window is shared: a device read by an earlier test may have changed the input
            // group that loading checked (Voltage), but the lists it built stay filled.
            Assert.NotEmpty(app.Get<ComboBox>("comboBoxSensorType").Items);
            Assert.NotEmpty(app.Get<ComboBox>("comboBoxPVUnitsCode").Items);
        });
    }
}
