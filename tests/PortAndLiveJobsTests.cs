using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using LightUIFramework.Commands;
using MPT3Configurator;
using MPT3Configurator.Components;
using MPT3Configurator.Dialogs;
using Xunit;

/// <summary>
/// Jobs A (port, search, device choice), D (live values), N (options) and R (exit), run through
/// the program as a user runs them, against the transmitter stand-in.
/// </summary>
public class PortAndLiveJobsTests
{
    /// <summary>
    /// All tests share one window, so each one puts back what it changes in its finally block.
    /// </summary>
    static App app { get { return App.Instance; } }

    [Fact]
    public void OptionsOpensTheChosenPortAndKeepsFlowControlAndTheThreeFlags()
    {
        using (Transmitter transmitter = new Transmitter("--type MPT3 --id 4101"))
        {
            object[] shown = null;
            // Options fills in only the setup dialog and ignores any other form shown.
            app.OnDialog = f => Options(f, d =>
            {
                d.SerialPortName = transmitter.Port;
                d.SoftwareFlowControl = false;
                d.HideSingleSerialPortExceptions = d.AlwaysClearConfigurationChangedFlagAfterWrite = d.SetCurrentConfigAsDefaultAfterWrite = true;
                return DialogResult.OK;
            });
            try
            {
                app.Click("optionsToolStripMenuItem");
                Assert.True(app.Service.PortIsOpen);
                Assert.Equal(transmitter.Port, app.Text("toolStripStatusLabelSerialPort"));
                Search("4101");

                app.OnDialog = f => Options(f, d =>
                {
                    shown = new object[] { d.SerialPortName, d.SoftwareFlowControl, d.HideSingleSerialPortExceptions, d.AlwaysClearConfigurationChangedFlagAfterWrite, d.SetCurrentConfigAsDefaultAfterWrite };
                    return DialogResult.Cancel;
                });
                app.Click("optionsToolStripMenuItem");
                // Reopening Options shows the values saved by the first OK.
                Assert.Equal(new object[] { transmitter.Port, false, true, true, true }, shown);
            }
            finally
            {
                app.OnDialog = null;
                // Flow control is set back on and the three flags off, so that later tests on the
                // shared window start from those values.
                app.Ui(() =>
                {
                    app.Form.SerialPortSoftwareFlowControl = true;
                    app.Form.HideSingleSerialPortExceptions = app.Form.AlwaysClearConfigurationChangedFlagAfterWrite = app.Form.SetCurrentConfigAsDefaultAfterWrite = false;
                });
                Close();
            }
        }
    }

    [Fact]
    public void OptionsWithAPortThatDoesNotExistShowsTheErrorAndLeavesThePortClosed()
    {
        using (Transmitter transmitter = new Transmitter())
        {
            Open(transmitter.Port);
            // Clears earlier messages so that only the error from Options is checked.
            app.TakeMessages();
            app.OnDialog = f => Options(f, d => { d.SerialPortName = "/dev/ttyUSB-none"; return DialogResult.OK; });
            try
            {
                app.Click("optionsToolStripMenuItem");
                Assert.Contains(app.TakeMessages(), m => m.EndsWith("No such file or directory"));
                Assert.False(app.Service.PortIsOpen);
                // With no open port, searching stays disabled.
                Assert.False(app.Ui(() => app.Get<ToolStripMenuItem>("searchToolStripMenuItem").Enabled));
            }
            finally
            {
                app.OnDialog = null;
                Close();
            }
        }
    }

    [Fact]
    public void ChoosingAPortInTheSerialPortMenuOpensIt()
    {
        ToolStripMenuItem menu = app.Get<ToolStripMenuItem>("serialPortListToolStripMenuItem");
        // The form lists the machine's ports when it is built, ahead of "Close port".
        Assert.Equal(System.IO.Ports.SerialPort.GetPortNames().Length > 0, app.Ui(() => menu.DropDownItems.IndexOf(app.Get<ToolStripItem>("toolStripSeparator3")) > 0));
        using (Transmitter transmitter = new Transmitter("--type MPT2 --id 4102"))
        {
            // A port that exists when the form is built: the list is built again as at start.
            string port = "/dev/ttyUSB-jobsA" + Process.GetCurrentProcess().Id;
            Sh("ln -sfn " + transmitter.Port + " " + port);
            // The count before is kept so that finally can remove only the items added here.
            int before = app.Ui(() => menu.DropDownItems.Count);
            ToolStripMenuItem item = null;
            try
            {
                // The private list builder is called on the UI thread, as the form does when it is
                // built.
                app.Ui(() => typeof(MainForm).GetMethod("GetSerialPortList", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(app.Form, null));
                item = app.Ui(() => menu.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == port));
                app.Ui(() => item.PerformClick());
                Assert.True(app.Service.PortIsOpen);
                Assert.Equal(port, app.Text("toolStripStatusLabelSerialPort"));
                // The open port's item is checked and disabled.
                Assert.True(app.Ui(() => item.Checked && !item.Enabled));
                Search("4102");
                Assert.Equal("122", app.Text("textBoxMfrDeviceType"));
            }
            finally
            {
                Close();
                app.Ui(() =>
                {
                    // New items are at the top; each is also removed from "OpenCom" so that no
                    // invoker is left pointing at a gone item.
                    while (menu.DropDownItems.Count > before)
                    {
                        CommandsManager.Commands["OpenCom"].RemoveInvoker(menu.DropDownItems[0]);
                        menu.DropDownItems.RemoveAt(0);
                    }
                });
                File.Delete(port);
            }
        }
    }

    [Fact]
    public void ClosePortClosesItForgetsItAndDisablesTheDeviceJobs()
    {
        using (Transmitter transmitter = new Transmitter("--type MPT3 --id 4103"))
        {
            Open(transmitter.Port);
            try
            {
                Search("4103");
                app.Click("closeToolStripMenuItem");
                Assert.False(app.Service.PortIsOpen);
                Assert.Equal("", app.Text("toolStripStatusLabelSerialPort"));
                Assert.Equal("", app.Form.SerialPort);
                Assert.False(app.Ui(() => app.Get<ToolStripMenuItem>("closeToolStripMenuItem").Enabled || app.Get<ToolStripMenuItem>("searchToolStripMenuItem").Enabled || app.Get<Button>("btnRefreshPV").Enabled));
            }
            finally
            {
                Close();
            }
        }
    }

    [Theory]
    [InlineData("MPT3", "121", "4104")]
    [InlineData("MPT2", "122", "4105")]
    public void SearchFindsTheTransmitterAndShowsItsIdentity(string type, string deviceType, string id)
    {
        using (Transmitter transmitter = new Transmitter("--type " + type + " --id " + id))
        {
            Open(transmitter.Port);
            try
            {
                Search(id);
                Assert.Equal(deviceType, app.Text("textBoxMfrDeviceType"));
                // A single device sits at polling address 0, and the device list stays hidden.
                Assert.Equal("0", app.Text("textBoxPollingAddress"));
                Assert.Equal(id, app.Text("toolStripDropDownButton1"));
                Assert.False(app.Ui(() => app.Get<ToolStripMenuItem>("deviceListToolStripMenuItem").Available));
                Assert.True(app.Ui(() => app.Get<ToolStripMenuItem>("readConfigurationToolStripMenuItem").Enabled));
            }
            finally
            {
                Close();
            }
        }
    }

    [Fact]
    public void SearchOnALineWithNoDeviceSaysNoDevicesFound()
    {
        using (Transmitter transmitter = new Transmitter("--devices 0"))
        {
            Open(transmitter.Port);
            app.TakeMessages();
            try
            {
                app.Click("searchToolStripMenuItem");
                // A search that finds nothing takes longer than the default wait allows.
                WaitFor(() => app.Messages.Count > 0, 60);
                Assert.Equal(new[] { "Search: No devices found" }, app.TakeMessages());
            }
            finally
            {
                Close();
            }
        }
    }

    [Fact]
    public void WithSeveralDevicesFoundTheDeviceListSwitchesTheShownDevice()
    {
        // Three devices at polling addresses 1 to 3 with IDs 4111 to 4113.
        using (Transmitter transmitter = new Transmitter("--type MPT3 --devices 3 --poll 1 --id 4111"))
        {
            Open(transmitter.Port);
            try
            {
                app.Click("searchToolStripMenuItem");
                WaitFor(() => app.Text("textBoxDeviceID") == "4111", 60);
                ToolStripMenuItem list = app.Get<ToolStripMenuItem>("deviceListToolStripMenuItem");
                ToolStripDropDownButton button = app.Get<ToolStripDropDownButton>("toolStripDropDownButton1");
                Assert.Equal(new[] { "4111", "4112", "4113" }, app.Ui(() => list.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).ToArray()));

                app.Ui(() => list.DropDownItems[2].PerformClick());
                Assert.Equal(new[] { "4113", "3", "4113" }, new[] { app.Text("textBoxDeviceID"), app.Text("textBoxPollingAddress"), app.Text("toolStripDropDownButton1") });

                // The status-bar button's items switch the device too, and the check in the device
                // list follows.
                app.Ui(() => button.DropDownItems[1].PerformClick());
                Assert.Equal(new[] { "4112", "2" }, new[] { app.Text("textBoxDeviceID"), app.Text("textBoxPollingAddress") });
                Assert.True(app.Ui(() => ((ToolStripMenuItem)list.DropDownItems[1]).Checked && !((ToolStripMenuItem)list.DropDownItems[2]).Checked));
            }
            finally
            {
                Close();
            }
        }
    }

    [Fact]
    public void RefreshReadsPvAndCurrentOnceAndAutoRefreshRepeatsUntilUnticked()
    {
        using (Transmitter transmitter = new Transmitter("--type MPT3 --id 4106"))
        {
            Open(transmitter.Port);
            try
            {
                Search("4106");
                // Values are cleared first, so that the wait below sees what this refresh wrote
                // and not what the search left.
                app.Ui(() => { app.Form.PrimaryVariable = 0f; app.Form.Current = ""; });
                app.Click("btnRefreshPV");
                WaitFor(() => app.Text("textBoxCurrent") == "7.20");
                Assert.Equal(new[] { "20.000", "20.00" }, new[] { Value("pvWithUnitEditBox"), app.Text("textBoxPOR") });

                CheckBox auto = app.Get<CheckBox>("checkBoxRefreshPV");
                int sent = Sent();
                app.Ui(() => auto.Checked = true);
                // Single refresh is locked while auto refresh runs.
                Assert.False(app.Ui(() => app.Get<Button>("btnRefreshPV").Enabled));
                // Twelve more frames shows that the refresh repeats.
                WaitFor(() => Sent() >= sent + 12, 30);
                StopAutoRefresh();
                sent = Sent();
                // No new frames in 1.5 s shows that the loop stopped.
                Thread.Sleep(1500);
                Assert.Equal(sent, Sent());
                Assert.True(app.Ui(() => app.Get<Button>("btnRefreshPV").Enabled));
            }
            finally
            {
                // Unticked again here so that a failed assert does not leave the loop running on
                // the shared window.
                StopAutoRefresh();
                Close();
            }
        }
    }

    [Fact]
    public void BigPvWindowFollowsThePvAndClosesWhenUnticked()
    {
        using (Transmitter transmitter = new Transmitter("--type MPT3 --id 4107"))
        {
            Open(transmitter.Port);
            try
            {
                Search("4107");
                app.Ui(() => { app.Form.PrimaryVariable = 0f; app.Form.Current = "0.00"; });
                CheckBox big = app.Get<CheckBox>("checkBox1"), auto = app.Get<CheckBox>("checkBoxRefreshPV");
                app.Ui(() => big.Checked = true);
                BigPV window = App.Field<BigPV>(app.Form, "PVViewWindow");
                // Ticking the big window also ticks auto refresh and locks it.
                Assert.True(app.Ui(() => window.Visible && auto.Checked && !auto.Enabled));
                Label pv = App.Field<Label>(window, "labelPVValue"), current = App.Field<Label>(window, "labelCurrentValue");
                WaitFor(() => app.Ui(() => pv.Text == "20.00" && current.Text == "7.20"));
                Assert.Equal("°C", app.Ui(() => App.Field<Label>(window, "labelPVUnit").Text));
                // The value is drawn only when its line fits the label.
                Assert.True(app.Ui(() => TextRenderer.MeasureText(pv.Text, pv.Font).Height <= pv.Height));

                app.Ui(() => big.Checked = false);
                // Unticking disposes the window and clears the form's field.
                Assert.True(window.IsDisposed);
                Assert.Null(App.Field<BigPV>(app.Form, "PVViewWindow"));
                Assert.True(app.Ui(() => auto.Enabled));
            }
            finally
            {
                StopAutoRefresh();
                Close();
            }
        }
    }

    [Fact]
    public void ReadOnTheOutputTabReadsTheDynamicVariables()
    {
        using (Transmitter transmitter = new Transmitter("--type MPT3 --id 4108"))
        {
            Open(transmitter.Port);
            TabControl tabs = app.Get<TabControl>("tabControl1");
            try
            {
                Search("4108");
                app.Ui(() =>
                {
                    app.Form.SecondVariable = app.Form.ThirdVariable = 0f;
                    app.Form.Current = "";
                    tabs.SelectedTab = app.Get<TabPage>("tabPage2");
                });
                app.Click("btnCommand3");
                Assert.Equal(new[] { "20.000", "25.000", "7.20" }, new[] { Value("svWithUnitEditBox"), Value("tvWithUnitEditBox"), app.Text("textBoxCurrent2") });
            }
            finally
            {
                // Back to the first tab, which later tests expect.
                app.Ui(() => tabs.SelectedIndex = 0);
                Close();
            }
        }
    }

    /// <summary>
    /// Start-up and exit, which the shared window cannot show twice: the built program runs as a
    /// process of its own (settings in a temporary folder) and is driven with xdotool.
    /// </summary>
    [Fact]
    public void ExitSavesTheSettingsAndTheNextStartOpensTheSavedPort()
    {
        // The built Debug program, found relative to the test binaries.
        string exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../MPT3Configurator/bin/Debug/net48/MPT3Configurator.exe"));
        // A fresh folder per run keeps these settings away from the user's own and from other
        // runs.
        string home = Path.Combine(Path.GetTempPath(), "jobsA-settings-" + Guid.NewGuid().ToString("N"));
        using (Transmitter transmitter = new Transmitter())
        {
            try
            {
                // First run: File > Options opens the transmitter's port with flow control off and
                // the three flags on; File > Exit.
                Run(exe, home, (process, window) =>
                {
                    // Types only once the Options dialog is up and has the keyboard.
                    Sh("xdotool mousemove --window " + window + " 30 14 click 1 sleep 0.5 key Up Up Return search --sync --onlyvisible --name ^Options$ windowfocus --sync");
                    Sh("xdotool type --delay 20 " + transmitter.Port);
                    // Each space toggles one option: flow control off and the three flags on;
                    // Return confirms.
                    Sh("xdotool key Tab space Tab space Tab space Tab space Return");
                    // File > Exit only once the dialog is gone, not while it still holds the program modal.
                    WaitFor(() => Sh("xdotool search --onlyvisible --name ^Options$") == "");
                });
                Dictionary<string, string> saved = Saved(home);
                Assert.Equal(transmitter.Port, saved["CommunicationPort"]);
                Assert.Equal(new[] { "False", "True", "True", "True" }, new[] { saved["SoftwareFlowControl"], saved["HideSingleSerialPortExceptions"], saved["AlwaysClearConfigurationChangedFlagAfterWrite"], saved["SetCurrentConfigAsDefaultAfterWrite"] });

                // Second run: the saved port is open once the window is up, and exit keeps the settings.
                string pty = Sh("readlink -f " + transmitter.Port);
                // The open port is seen from outside through the process's open file descriptors.
                Run(exe, home, (process, window) => WaitFor(() => Sh("readlink /proc/" + process.Id + "/fd/*").Split('\n').Contains(pty)));
                // The second exit writes back the same settings.
                Assert.Equal(saved, Saved(home));
            }
            finally
            {
                if (Directory.Exists(home))
                    Directory.Delete(home, true);
            }
        }
    }

    static void Run(string exe, string home, Action<Process, string> act)
    {
        ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
        // Mono's windows carry no process id, and the shared window of the other tests has the
        // same title: the program's window is the one that was not there before it started.
        const string windows = "xdotool search --onlyvisible --name \"^MPT3 Configurator\"";
        string[] before = Sh(windows).Split('\n');
        // The program's user.config goes under the temporary folder.
        info.EnvironmentVariables["XDG_DATA_HOME"] = info.EnvironmentVariables["XDG_CONFIG_HOME"] = home;
        Process process = Process.Start(info);
        // Output is read asynchronously so that the program never blocks on a full pipe.
        process.OutputDataReceived += delegate { };
        process.ErrorDataReceived += delegate { };
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        try
        {
            string window = null;
            WaitFor(() => (window = Sh(windows).Split('\n').Except(before).FirstOrDefault()) != null, 60);
            Sh("xdotool windowraise " + window + " windowfocus --sync " + window + " sleep 1");
            act(process, window);
            // File > Exit
            Sh("xdotool mousemove --window " + window + " 30 14 click 1 sleep 0.5 key Up Return");
            Assert.True(process.WaitForExit(20000), "the program did not end");
            Assert.Equal(0, process.ExitCode);
            // The X server drops the window a little after the program ends, and a later program
            // may get the same window id: a next run must not count it as there before.
            WaitFor(() => !Sh(windows).Split('\n').Contains(window));
        }
        finally
        {
            // Killed in finally so that a failed step does not leave the program running.
            if (!process.HasExited)
                process.Kill();
        }
    }

    static Dictionary<string, string> Saved(string home)
    {
        // Exactly one user.config is expected; none or several throws.
        return XDocument.Load(Directory.GetFiles(home, "user.config", SearchOption.AllDirectories).Single())
            .Descendants("setting").ToDictionary(s => (string)s.Attribute("name"), s => s.Element("value").Value.Trim());
    }

    /// <summary>Runs a shell command (at most 30 s) and returns its output.</summary>
    static string Sh(string command)
    {
        // The command goes inside single quotes, so it must not contain one.
        ProcessStartInfo info = new ProcessStartInfo("timeout", "30 sh -c '" + command + "'") { UseShellExecute = false, RedirectStandardOutput = true };
        using (Process process = Process.Start(info))
        {
            // Output is read to the end before waiting, so that a full pipe cannot hold the
            // process.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output.Trim();
        }
    }

    static void Open(string port)
    {
        // Opens the port through the presenter, bypassing the Options dialog.
        app.Ui(() => app.Presenter.OpenPort(null, new OpenPortEventArgs(port, true)));
    }

    static void Close()
    {
        app.Ui(() => app.Presenter.ClosePort(null, EventArgs.Empty));
        // Drains messages so that the next test starts with none.
        app.TakeMessages();
    }

    /// <summary>Device > Search for device, until the view shows the device with this ID.</summary>
    static void Search(string id)
    {
        app.Click("searchToolStripMenuItem");
        WaitFor(() => app.Text("textBoxDeviceID") == id);
    }

    static void StopAutoRefresh()
    {
        app.Job(() => app.Get<CheckBox>("checkBoxRefreshPV").Checked = false);
    }

    static int Sent() { return int.Parse(app.Text("textBoxSendedFramesCounter")); }

    static string Value(string name) { return app.Ui(() => app.Get<ValueWithUnitEditBox>(name).ValueTextBox.Text); }

    static bool Options(Form form, Func<SetupDialog, DialogResult> fill)
    {
        SetupDialog dialog = form as SetupDialog;
        if (dialog == null)
            return false;
        // Setting DialogResult closes the modal dialog with that result.
        dialog.DialogResult = fill(dialog);
        return true;
    }

    static void WaitFor(Func<bool> done, int seconds = 10)
    {
        // Polls every 100 ms; the condition is checked before the deadline, so a met condition
        // passes even when it comes late.
        for (DateTime end = DateTime.Now.AddSeconds(seconds); !done(); Thread.Sleep(100))
            Assert.True(DateTime.Now < end, "timed out");
    }
}
