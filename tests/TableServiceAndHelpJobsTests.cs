using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MPT3Configurator;
using MPT3Configurator.Dialogs;
using MPT3Configurator.Services;
using Xunit;
using Point = MPT2HartCmd2.Point;

/// <summary>
/// Jobs H-L, O and P: the user table editors, calibration, the Service, Debug and Memory Dump tabs,
/// the update check, help and about. The program runs unregistered, so those three tabs are removed;
/// their jobs are run by calling the presenter handler their control is bound to, or the code
/// behind the licence check. Message boxes are answered with App.Answer, dialogs through OnDialog.
/// </summary>
public class TableServiceAndHelpJobsTests
{
    static readonly App app = App.Instance;

    /// <summary>The stand-in on a fresh port, opened through the presenter's OpenPort and found
    /// with Search; disposing closes the port.</summary>
    sealed class Connected : IDisposable
    {
        readonly Transmitter device;
        public Connected(string options = "--type MPT3")
        {
            device = new Transmitter(options);
            app.Connect(device);
            app.Answer = DialogResult.Yes;
        }
        public void Dispose()
        {
            app.Disconnect();
            device.Dispose();
        }
    }

    /// <summary>Acts once on the first open dialog of type T (other than skip).</summary>
    static void OnceOn<T>(Action<T> act, Form skip = null) where T : Form
    {
        bool done = false;
        app.OnDialog = f =>
        {
            if (done || !(f is T) || f == skip) return false;
            done = true;
            // Posted, so that a window the action opens is watched too.
            app.Form.BeginInvoke((Action)(() => act((T)f)));
            return true;
        };
    }

    static T F<T>(object o, string name) { return App.Field<T>(o, name); }
    static void Set(params string[] nameAndText)
    {
        app.Ui(() => { for (int i = 0; i < nameAndText.Length; i += 2) app.Get<Control>(nameAndText[i]).Text = nameAndText[i + 1]; });
    }
    static void Handler(Action<object, EventArgs> handler) { app.Job(() => handler(app.Form, EventArgs.Empty)); }
    static HartCommandArgs Sent(int no)
    {
        object manager = F<object>(app.Presenter, "hartCommandManager");
        var entries = (IEnumerable<HartCommand>)manager.GetType().GetProperty("Commands").GetValue(manager);
        return entries.First(c => c.No == no).CommandArgs;
    }
    static int Frames { get { return int.Parse(app.Text("textBoxSendedFramesCounter")); } }
    static string Rows(UserTableEditor ed) { return string.Join(" ", ed.Points.Select(p => p.X + ";" + p.Y)); }
    static Point[] Table(params float[] xy) { return Enumerable.Range(0, xy.Length / 2).Select(i => new Point(xy[2 * i], xy[2 * i + 1])).ToArray(); }
    static void Wait(Func<bool> done) { for (int i = 0; i < 100 && !done(); i++) Thread.Sleep(100); }

    // H1
    [Fact]
    public void OutputTableEditorReadsTheTableAndWritesTheEditedOneThatIsReadBack()
    {
        using (new Connected())
        {
            string[] seen = new string[2];
            OnceOn<UserTableEditor>(ed =>
            {
                seen[0] = Rows(ed);
                ed.Points = Table(0, 4, 50, 8, 100, 20);
                ed.Table.Count = 3;
                F<Button>(ed, "button1").PerformClick();
            });
            app.Ui(() =>
            {
                app.Get<TabControl>("tabControl1").SelectedTab = app.Get<TabPage>("tabPage2");
                app.Get<RadioButton>("radioBtnTransFunSpecial").Checked = true;
            });
            try
            {
                app.Click("btnEditUserOutTable");
                OnceOn<UserTableEditor>(ed => { seen[1] = Rows(ed); F<Button>(ed, "button2").PerformClick(); });
                app.Click("btnEditUserOutTable");
            }
            finally
            {
                app.Ui(() =>
                {
                    app.Get<RadioButton>("radioBtnTransFunLinear").Checked = true;
                    app.Get<TabControl>("tabControl1").SelectedIndex = 0;
                });
            }
            // The stand-in's table (0,0) (1,1), shown in % and mA.
            Assert.Equal("0;4 100;20", seen[0]);
            Assert.Equal("0;4 50;8 100;20", seen[1]);
            Assert.Empty(app.TakeMessages());
        }
    }

    // H2
    [Fact]
    public void SensorTableEditorOnAnMpt2WritesTheEditedTableThatIsReadBack()
    {
        using (new Connected("--type MPT2"))
        {
            string[] seen = new string[2];
            OnceOn<UserTableEditor>(ed =>
            {
                seen[0] = ed.Text + ": " + Rows(ed);
                ed.Points = Table(-1, -10, 0, 0, 5, 100);
                ed.Table.Count = 3;
                F<Button>(ed, "button1").PerformClick();
            });
            int sensor = app.Ui(() => app.Get<ComboBox>("comboBoxSensorType").SelectedIndex);
            app.Ui(() => app.Get<ComboBox>("comboBoxSensorType").SelectedIndex = 1);
            try
            {
                app.Click("btnEditSensorTable");
                OnceOn<UserTableEditor>(ed => { seen[1] = Rows(ed); F<Button>(ed, "button2").PerformClick(); });
                app.Click("btnEditSensorTable");
            }
            finally
            {
                app.Ui(() => app.Get<ComboBox>("comboBoxSensorType").SelectedIndex = sensor);
            }
            Assert.Equal("User Sensor Table Editor: 0;0 1;1", seen[0]);
            Assert.Equal("-1;-10 0;0 5;100", seen[1]);
            Assert.Empty(app.TakeMessages());
        }
    }

    /// <summary>Opens the editor on its own (no device) and runs steps in it.</summary>
    static void InEditor(Action<UserTableEditor> steps)
    {
        Exception failed = null;
        OnceOn<UserTableEditor>(ed =>
        {
            try { steps(ed); } catch (Exception e) { failed = e; }
            ed.Close();
        });
        app.Ui(() => { using (UserTableEditor ed = new UserTableEditor()) ed.ShowDialog(); });
        app.OnDialog = null;
        if (failed != null) throw new Exception(failed.Message, failed);
    }

    /// <summary>Clicks the editor's Open or Save button and chooses the file in Mono's file dialog.</summary>
    static void ChooseFile(UserTableEditor ed, string button, string dialog, string path)
    {
        FileDialog fd = F<FileDialog>(ed, dialog);
        OnceOn<Form>(f => { F<ComboBox>(fd, "fileNameComboBox").Text = path; F<Button>(fd, "openSaveButton").PerformClick(); }, ed);
        F<ToolStripButton>(ed, button).PerformClick();
    }

    // H3
    [Fact]
    public void TableEditorInsertsRemovesSortsClearsAndSavesATableThatOpensAgain()
    {
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
        try
        {
            InEditor(ed =>
            {
                ed.Points = Table(3, 30, 1, 10, 2.5f, 20);
                ed.Table.Count = 3;
                TableDataPair row = F<TableDataPair>(ed, "tableDataPair2");
                Assert.True(F<TextBox>(row, "yTextBox").Right <= row.ClientSize.Width, "the Y box lies inside its row");
                F<TextBox>(row, "xTextBox").Focus();
                F<ToolStripButton>(ed, "toolStripButtonInsert").PerformClick();
                Assert.Equal("3;30 0;0 1;10 2.5;20", Rows(ed));
                F<ToolStripButton>(ed, "toolStripButtonRemove").PerformClick();
                F<ToolStripButton>(ed, "toolStripButtonSort").PerformClick();
                Assert.Equal("1;10 2.5;20 3;30", Rows(ed));
                ChooseFile(ed, "saveToolStripButton", "saveFileDialog", file);
                // The file's decimal separator is a comma on any system.
                Assert.Equal("2,5;20", File.ReadAllLines(file)[1]);
                F<ToolStripButton>(ed, "newToolStripButton").PerformClick();
                Assert.Equal("0;0 0;0 0;0", Rows(ed));
                ChooseFile(ed, "openToolStripButton", "openFileDialog", file);
                Assert.Equal("1;10 2.5;20 3;30", Rows(ed));
            });
            Assert.Empty(app.TakeMessages());
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public void TableEditorRefusesABadImportLineAndKeepsBetweenTwoAndSixtyPoints()
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "1;2\n3 4\nX=5, Y=6\n");
        try
        {
            InEditor(ed =>
            {
                ed.Points = Table(1, 10, 2, 20);
                ed.Table.Count = 2;
                ChooseFile(ed, "openToolStripButton", "openFileDialog", file);
                Assert.Equal(new[] { "Import: Error in line 3" }, app.TakeMessages());
                ed.Points = Table(7, 70);
                F<TextBox>(F<TableDataPair>(ed, "tableDataPair1"), "xTextBox").Focus();
                F<ToolStripButton>(ed, "toolStripButtonRemove").PerformClick();
                Assert.Equal("1;10 2;20", Rows(ed));
                ed.Table.Count = 60;
                F<ToolStripButton>(ed, "toolStripButtonInsert").PerformClick();
                Assert.Equal(60, ed.Table.Count);
                Assert.Equal(new Point(1, 10), ed.Points[0]);
            });
        }
        finally
        {
            File.Delete(file);
        }
    }

    static void Calibrate(string menu)
    {
        OnceOn<CalibrationDialog>(d =>
        {
            d.Value = "12.5";
            d.ZeroButton.PerformClick();
            d.Value = "300";
            d.GainButton.PerformClick();
            F<Button>(d, "closeButton").PerformClick();
        });
        app.Click(menu);
    }

    static void AssertCalibrated(int zero, int gain)
    {
        Assert.Equal(12.5f, ((HartMasterService.InputCalibrationArgs)Sent(zero)).Value);
        Assert.Equal(300f, ((HartMasterService.InputCalibrationArgs)Sent(gain)).Value);
    }

    // I1
    [Fact]
    public void PvCalibrationOnAnMpt2SendsZeroAndGainWithTheReferenceValue()
    {
        using (new Connected("--type MPT2"))
        {
            int frames = Frames;
            Calibrate("calibrationToolStripMenuItem");
            Assert.Equal(frames + 2, Frames);
            AssertCalibrated(202, 203);
            Assert.StartsWith("Calibration: To perform the calibration", app.TakeMessages()[0]);
        }
    }

    // I2
    [Fact]
    public void SvCalibrationOnAnMpt3SendsZeroAndGainWhilePvCalibrationNeedsTheFullLicence()
    {
        using (new Connected())
        {
            Assert.False(app.Ui(() => app.Get<ToolStripMenuItem>("calibrationToolStripMenuItem").Enabled));
            int frames = Frames;
            Calibrate("sv1CalibrationToolStripMenuItem");
            AssertCalibrated(220, 221);
            Calibrate("sv2CalibrationToolStripMenuItem");
            AssertCalibrated(222, 223);
            Assert.Equal(frames + 4, Frames);
            // No: the dialog is not shown.
            app.Answer = DialogResult.No;
            Calibrate("sv1CalibrationToolStripMenuItem");
            Assert.Equal(frames + 4, Frames);
        }
    }

    // I3
    [Fact]
    public void SvCalibrationCoefficientsAreWrittenAndReadBack()
    {
        using (new Connected())
        {
            Set("sv1a1TextBox", "1.5", "sv2a4TextBox", "-0.25");
            Handler(app.Presenter.Command216);
            Set("sv1a1TextBox", "", "sv2a4TextBox", "");
            Handler(app.Presenter.Command218);
            Assert.Equal("1.5", app.Text("sv1a1TextBox"));
            Assert.Equal("-0.25", app.Text("sv2a4TextBox"));
        }
    }

    // J1
    [Fact]
    public void CompensationRunAndTestShowTheirStatusAndNeedConfirmation()
    {
        using (new Connected())
        {
            Set("textBoxCompensationGrowth", "1.5");
            app.Answer = DialogResult.No;
            int frames = Frames;
            Handler(app.Presenter.CompensationStart);
            Assert.Equal(frames, Frames);
            app.Answer = DialogResult.Yes;
            Handler(app.Presenter.CompensationStart);
            Assert.Equal(frames + 2, Frames);
            Assert.Equal("25", app.Text("textBoxADCTemp"));
            Assert.Equal("25", app.Text("textBoxCPUTemp"));
            Handler(app.Presenter.CompensationStop);
            Handler(app.Presenter.CompensationStatus);
            Handler(app.Presenter.CompensationTestStart);
            Handler(app.Presenter.CompensationTestStatus);
            Assert.Equal(frames + 6, Frames);
            Assert.Equal("20", app.Text("textBoxCompTestPVMin"));
            Assert.Equal("20", app.Text("textBoxCompTestPVMax"));
            Assert.Equal(new[] { "Confirm: Are you sure?" }, app.TakeMessages().Distinct());
        }
    }

    // J2
    [Fact]
    public void OutputCompensationCoefficientsAreWrittenBehindTheLicenceCheckAndReadBack()
    {
        using (new Connected())
        {
            Set("textBoxIa1", "2.5", "textBoxTempRef", "30");
            int frames = Frames;
            Handler(app.Presenter.OutputCompensationAndCalibration);
            Assert.Equal(frames, Frames);
            app.Guarded("ReadView204");
            app.Guarded("ReadView205");
            app.Guarded("DoCommands", new[] { 204, 205 });
            Set("textBoxIa1", "", "textBoxTempRef", "");
            Handler(app.Presenter.ReadOutputCompensationAndCalibrationCoef);
            Assert.Equal("2.5", app.Text("textBoxIa1"));
            Assert.Equal("30", app.Text("textBoxTempRef"));
            Assert.Empty(app.TakeMessages());
        }
    }

    // J3
    [Fact]
    public void CpuTemperatureCoefficientsAreWrittenBehindTheLicenceCheckAndReadBack()
    {
        using (new Connected())
        {
            Set("textBoxTempCPU1", "1.25", "textBoxTempCPU0", "-3");
            int frames = Frames;
            Handler(app.Presenter.Command206);
            Assert.Equal(frames, Frames);
            app.Guarded("ReadView206");
            app.Guarded("DoCommands", new[] { 206 });
            Set("textBoxTempCPU1", "", "textBoxTempCPU0", "");
            Handler(app.Presenter.Command211);
            Assert.Equal("1.25", app.Text("textBoxTempCPU1"));
            Assert.Equal("-3", app.Text("textBoxTempCPU0"));
        }
    }

    static void Memory(string address, string size, string radio, string bytes = null)
    {
        app.Ui(() => app.Get<RadioButton>(radio).Checked = true);
        Set("comboBoxMemoryFromAddress", address, "textBoxMemorySize", size, "textBoxMemory", bytes ?? "");
        Handler(bytes == null ? (Action<object, EventArgs>)app.Presenter.ReadMemory : app.Presenter.WriteMemory);
    }

    // J4
    [Fact]
    public void Tbccr3IsWrittenToRamAt408()
    {
        using (new Connected())
        {
            Set("textBoxTBCCR3", "1234");
            Handler(app.Presenter.Command200);
            Assert.Equal("1234", app.Text("textBoxTBCCR3"));
            Memory("198", "2", "radioButtonRAM");
            Assert.Equal("D2 04", app.Text("textBoxMemory").Trim());
        }
    }

    // J5
    [Fact]
    public void DcoSetupShowsTheDevicesDcoConfigurationAndError()
    {
        using (new Connected())
        {
            Handler(app.Presenter.DCOSetup);
            Assert.Equal("8D", app.Text("textBoxDCOConfig"));
            Assert.Equal("-2", app.Text("textBoxDCOError"));
        }
    }

    // J6
    [Fact]
    public void FrameStatisticsCountEachRunAndReset()
    {
        using (new Connected())
        {
            int frames = Frames;
            Handler(app.Presenter.DCOSetup);
            Assert.Equal(frames + 1, Frames);
            Handler(app.Presenter.ResetStatisticsCounters);
            Assert.Equal(0, Frames);
            Assert.Equal("0", app.Text("textBoxReceiveingErrorsCounter"));
            Assert.Equal("0", app.Text("textBoxSendingErrorsCounter"));
        }
    }

    // J7
    [Fact]
    public void RevisionsAreReadBehindTheLicenceCheck()
    {
        using (new Connected())
        {
            app.Guarded("DoCommands", new[] { 244 });
            app.Guarded("SetView244");
            Assert.Contains("CPU Rev: 1\r\nCompile date: Jan 01 2024 \r\nTag: MPT3", app.Text("textBoxRevisionsInfo"));
        }
    }

    // K
    [Fact]
    public void DebugBlockReadsShowTheBlocksAndTheRefreshLogsThemEverySecond()
    {
        string log = Path.GetTempFileName();
        File.Delete(log);
        string[] blocks = { "compBlockReadEnabledCheckBox", "inputBlockReadEnabledCheckBox", "calBlockReadEnabledCheckBox", "cjcBlockReadEnabledCheckBox", "linBlockReadEnabledCheckBox", "arithmetBlockReadEnabledCheckBox", "outputBlockReadEnabledCheckBox" };
        Action<bool> select = on => app.Ui(() => { foreach (string b in blocks) app.Get<CheckBox>(b).Checked = on; });
        using (new Connected())
        {
            try
            {
                // No block selected: nothing is sent.
                select(false);
                int frames = Frames;
                Handler(app.Presenter.Command249);
                Assert.Equal(frames, Frames);
                select(true);
                Set("logFileNameTextBox", log);
                app.Ui(() => app.Get<CheckBox>("checkBoxRefreshCmd255").Checked = true);
                Handler(app.Presenter.Command249);
                Assert.Equal(frames + 7, Frames);
                Assert.Equal("25", app.Text("textBoxADCTemp2"));
                Assert.Equal("109.73", app.Ui(() => F<TextBox>(app.Get<Control>("ds33ValueEditBoxCJRez"), "valueTextBox").Text));
                Wait(() => File.ReadAllLines(log).Length >= 3);
            }
            finally
            {
                app.Job(() => app.Get<CheckBox>("checkBoxRefreshCmd255").Checked = false);
                Set("logFileNameTextBox", "");
                select(true);
            }
            string[] lines = File.ReadAllLines(log);
            File.Delete(log);
            Assert.StartsWith("Date Time Temp AIN1 {Status}", lines[0]);
            Assert.EndsWith(" 20(Ok) 20(Ok) 7.2(Ok) 7.2(Ok)", lines[2]);
        }
    }

    // L
    [Fact]
    public void MemoryDumpWritesAndReadsRamAndFlashAndRefusesASizeOverTheBytesGiven()
    {
        using (new Connected())
        {
            string bytes = string.Join(" ", Enumerable.Range(1, 20).Select(i => i.ToString("X2")));
            Memory("1F0", "20", "radioButtonRAM", bytes);
            Memory("1F0", "20", "radioButtonRAM");
            Assert.Equal(bytes, app.Text("textBoxMemory").Trim());
            // Flash is written with its own command and read back through the RAM address space.
            Memory("8000", "4", "radioButtonFlash", "AA BB CC DD");
            Memory("8000", "4", "radioButtonRAM");
            Assert.Equal("AA BB CC DD", app.Text("textBoxMemory").Trim());
            int frames = Frames;
            Memory("1F0", "5", "radioButtonRAM", "01 02 03 04");
            Assert.Equal(frames, Frames);
            Assert.Equal(new[] { "Write memory: Size mismatch" }, app.TakeMessages());
        }
    }

    static SettingsBase Settings
    {
        get { return (SettingsBase)Type.GetType("MPT3Configurator.Properties.Settings, MPT3Configurator").GetProperty("Default").GetValue(null); }
    }

    static string[] CheckForUpdates(string releaseList, string button = "buttonClose")
    {
        string[] shown = null;
        Settings["ReleaseListPath"] = releaseList;
        OnceOn<CheckForUpdates>(d =>
        {
            shown = new[] { F<Label>(d, "labelStatus").Text, F<TextBox>(d, "textBoxHistory").Text, F<Button>(d, "buttonDownload").Enabled.ToString() };
            F<Button>(d, button).PerformClick();
        });
        app.Click("checkUpdatesToolStripMenuItem");
        return shown;
    }

    // O
    [Fact]
    public void UpdateCheckShowsTheNewerReleasesOfTheListTheSettingNamesOrItsError()
    {
        try
        {
            string[] shown = null;
            // Download opens the download page.
            string opened = Record("PATH", "xdg-open", () => shown = CheckForUpdates(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "releases.xml"), "buttonDownload"));
            Assert.Equal("A newer version is available.", shown[0]);
            // The list holds the running version (1.0.0) and a newer one; only the newer is shown.
            Assert.Matches(@"(?s)^1\.0\.1 - \(2000-01-02\).*Second stand-in", shown[1]);
            Assert.DoesNotContain("1.0.0", shown[1]);
            Assert.Equal("True", shown[2]);
            Assert.Matches(@"^\S+ http://\S+$", opened);
            shown = CheckForUpdates("no-such-list.xml");
            Assert.StartsWith("Could not find file", shown[0]);
            Assert.Equal("False", shown[2]);
        }
        finally
        {
            Settings["ReleaseListPath"] = "releases.xml";
        }
    }

    /// <summary>Puts a script named command on the PATH for the duration of the action; it records
    /// its working directory and arguments, which are returned.</summary>
    static string Record(string variable, string command, Action action)
    {
        string dir = Path.Combine(Path.GetTempPath(), "jobsH" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string script = Path.Combine(dir, command), record = script + ".txt";
        File.WriteAllText(script, "#!/bin/sh\necho \"$PWD\" \"$@\" > " + record + ".tmp; mv " + record + ".tmp " + record + "\n");
        System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
        string old = Environment.GetEnvironmentVariable(variable);
        Environment.SetEnvironmentVariable(variable, variable == "PATH" ? dir + ":" + old : script);
        try
        {
            action();
            Wait(() => File.Exists(record));
            return File.Exists(record) ? File.ReadAllText(record).Trim() : null;
        }
        finally
        {
            Environment.SetEnvironmentVariable(variable, old);
            Directory.Delete(dir, true);
        }
    }

    // P
    [Fact]
    public void HelpIndexOpensTheShippedHtmlHelpThroughMonosHelpViewer()
    {
        string[] args = Record("MONO_HELP_VIEWER", "viewer", () => app.Click("helpIndexToolStripMenuItem")).Split(' ');
        Assert.Equal("MPT3Configurator.html", args[1]);
        Assert.Contains("<h1>MPT3 Configurator</h1>", File.ReadAllText(Path.Combine(args[0], args[1])));
        Assert.Empty(app.TakeMessages());
    }

    [Fact]
    public void AboutShowsTheProductAndVersion()
    {
        string[] shown = null;
        OnceOn<AboutBox>(d =>
        {
            shown = new[] { F<Label>(d, "labelProductName").Text, F<Label>(d, "labelVersion").Text };
            F<Button>(d, "okButton").PerformClick();
        });
        app.Click("aboutToolStripMenuItem");
        Assert.Equal("MPT3Configurator", shown[0]);
        Assert.Equal("Version 1.0.0", shown[1]);
    }

    [Fact]
    public void WebSiteOpensTheMakersPageInTheDesktopsBrowser()
    {
        string opened = Record("PATH", "xdg-open", () => app.Click("webSiteToolStripMenuItem"));
        Assert.Matches(@"^\S+ http://www\.\S+$", opened);
    }
}
