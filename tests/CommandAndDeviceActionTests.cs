using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MPT3Configurator;
using MPT3Configurator.Components;
using MPT3Configurator.Presenters;
using Xunit;

/// <summary>
/// The Commands menu entries (hidden for an unregistered user, clicked here through their bound
/// items) and the device actions on the main tabs, run against the transmitter stand-in. What the
/// stand-in received is read from its log as "cmd [data]".
/// </summary>
public class CommandAndDeviceActionTests
{
    /// <summary>
    /// Every test drives the one shared App.Instance, so state left on it carries into the next
    /// test.
    /// </summary>
    static App app { get { return App.Instance; } }

    /// <summary>Opens the stand-in's port through the presenter's OpenPort path, clicks Search, runs the job and closes the port.</summary>
    static void With(string options, Action<Transmitter> job)
    {
        using (Transmitter t = new Transmitter(options))
        {
            try
            {
                app.Connect(t);
                // Drops the requests made while connecting and searching, so the job's first Sent
                // returns only its own.
                Sent(t);
                job(t);
            }
            finally
            {
                // Runs even when the job's assertion throws, so the next test on the shared
                // App.Instance starts disconnected.
                app.Disconnect();
            }
        }
    }

    /// <summary>The requests the stand-in got since the last call, as "cmd [data]".</summary>
    static List<string> Sent(Transmitter t)
    {
        // Waits until the log stops growing across one 150 ms sleep; n starts at -1, so there is
        // always at least one sleep, even on an empty log.
        for (int n = -1; n != t.Log.Count; Thread.Sleep(150))
            n = t.Log.Count;
        // The read and the clear happen under the one lock on the log, so nothing that takes that
        // lock can add a line between them.
        lock (t.Log)
        {
            // Only lines containing " -> rc" count, and the text between "cmd " and " ->" is kept,
            // so "cmd 15 [] -> rc ..." gives "15 []".
            List<string> sent = t.Log.Where(l => l.Contains(" -> rc")).Select(l => l.Substring(l.IndexOf("cmd ") + 4, l.IndexOf(" ->") - l.IndexOf("cmd ") - 4)).ToList();
            // Cleared so the next call returns only what arrived after this one.
            t.Log.Clear();
            return sent;
        }
    }

    /// <summary>
    /// A float as big-endian hex bytes. GetBytes is little-endian on the usual hosts, so the bytes
    /// are reversed: 4f gives "40 80 00 00", and 0f gives "00 00 00 00".
    /// </summary>
    static string Hex(float v) { return BitConverter.ToString(Enumerable.Reverse(BitConverter.GetBytes(v)).ToArray()).Replace('-', ' '); }

    static Control Box(string field)
    {
        Control c = app.Get<Control>(field);
        // A value-with-unit box keeps its text in the inner ValueTextBox; every other control is
        // read and written directly.
        return c is ValueWithUnitEditBox ? ((ValueWithUnitEditBox)c).ValueTextBox : c;
    }
    static void Set(string field, string text) { app.Ui(() => { Box(field).Text = text; }); }
    static string Shown(string field) { return app.Ui(() => Box(field).Text); }
    static bool Enabled(string field) { return app.Ui(() => app.Get<Control>(field).Enabled); }

    /// <summary>Shows the tab that holds the button, then clicks it as a user would.</summary>
    static void OnTab(string button)
    {
        app.Ui(() =>
        {
            Control c = app.Get<Control>(button);
            while (!(c is TabPage)) c = c.Parent;
            app.Get<TabControl>("tabControl1").SelectedTab = (TabPage)c;
        });
        // The tab is selected first so the button is on the page that is shown when it is clicked.
        app.Click(button);
    }

    /// <summary>Answers the next dialog of type T by filling its text boxes and pressing OK.</summary>
    static void AnswerDialog<T>(params string[] boxesAndTexts) where T : Form
    {
        // Replaces any earlier handler. The arguments are pairs of a text box name and its text;
        // an odd count throws at the last i + 1.
        app.OnDialog = f =>
        {
            // Returning false leaves any other dialog to the default handling.
            if (!(f is T)) return false;
            for (int i = 0; i < boxesAndTexts.Length; i += 2)
                App.Field<TextBox>(f, boxesAndTexts[i]).Text = boxesAndTexts[i + 1];
            // Setting DialogResult on a modal form closes it with OK.
            f.DialogResult = DialogResult.OK;
            return true;
        };
    }

    [Fact]
    public void CommandMenuReadEntriesShowWhatTheDeviceHolds()
    {
        With("--type MPT3 --id 77", t =>
        {
            // Columns: the menu item to click, the field it fills, and the text expected after the
            // read.
            string[,] reads = {
                { "command0ToolStripMenuItem", "textBoxDeviceID", "77" },
                { "command1ToolStripMenuItem", "pvWithUnitEditBox", "20.000" },
                { "command2ToolStripMenuItem", "textBoxPOR", "20.00" },
                { "command3ToolStripMenuItem", "tvWithUnitEditBox", "25.000" },
                { "command12ToolStripMenuItem", "textBoxMessage", "" },
                { "command13ToolStripMenuItem", "textBoxTag", "MPT3" },
                { "command14ToolStripMenuItem", "textBoxSensorSerialNumber", "77" },
                { "command15ToolStripMenuItem", "upperRangeValueEditBox", "100.000" },
                { "command16ToolStripMenuItem", "textBoxFinalAssemblyNumber", "0" },
                { "command48ToolStripMenuItem", "labelPVds33Status", "Ok" },
                { "command139ToolStripMenuItem", "textBoxAlarmCurrentCustom", "3.6" },
                { "command150ToolStripMenuItem", "textBoxHighTempLimit", "85" },
                { "command151ToolStripMenuItem", "textBoxModPrzetwornika", "00" },
                { "command208ToolStripMenuItem", "textBoxIa3", "1" },
                { "command209ToolStripMenuItem", "textBoxTempRef", "25" },
                { "command211ToolStripMenuItem", "textBoxTempCPU0", "0" },
            };
            for (int i = 0; i < reads.GetLength(0); i++)
            {
                // The field is set to "?" first so a read that fills nothing fails the assertion.
                Set(reads[i, 1], "?");
                app.Click(reads[i, 0]);
                Assert.Equal(reads[i, 2], Shown(reads[i, 1]));
            }
            // 48 appears twice: once from its own item, and once right after 3 with no click of
            // its own.
            Assert.Equal(new[] { "0", "1", "2", "3", "48", "12", "13", "14", "15", "16", "48", "139", "150", "151", "208", "209", "211" }, Sent(t).Select(r => r.Split(' ')[0]));
            Assert.Empty(app.TakeMessages());
        });
    }

    [Fact]
    public void CommandMenuWriteEntriesSendTheViewAndItReadsBack()
    {
        With("--type MPT3", t =>
        {
            // Columns: the write item, the field holding the value, the value, and the read item
            // that shows it back. Damping comes back through 15; preambles and the polling address
            // come back through 0.
            string[,] writes = {
                { "command17ToolStripMenuItem", "textBoxMessage", "HELLO WORLD", "command12ToolStripMenuItem" },
                { "command18ToolStripMenuItem", "textBoxTag", "TT-101", "command13ToolStripMenuItem" },
                { "command19ToolStripMenuItem", "textBoxFinalAssemblyNumber", "4242", "command16ToolStripMenuItem" },
                { "command34ToolStripMenuItem", "textBoxDampingValue", "2.5", "command15ToolStripMenuItem" },
                { "command35ToolStripMenuItem", "upperRangeValueEditBox", "150.000", "command15ToolStripMenuItem" },
                { "command49ToolStripMenuItem", "textBoxSensorSerialNumber", "1234", "command14ToolStripMenuItem" },
                { "command140ToolStripMenuItem", "textBoxAlarmCurrentCustom", "3.7", "command139ToolStripMenuItem" },
                { "command59ToolStripMenuItem", "textBoxPreambles", "7", "command0ToolStripMenuItem" },
                { "command6ToolStripMenuItem", "textBoxPollingAddress", "3", "command0ToolStripMenuItem" },
            };
            for (int i = 0; i < writes.GetLength(0); i++)
            {
                Set(writes[i, 1], writes[i, 2]);
                app.Click(writes[i, 0]);
                // Cleared to "?" before the read, so the asserted text can only come from the
                // device.
                Set(writes[i, 1], "?");
                app.Click(writes[i, 3]);
                Assert.Equal(writes[i, 2], Shown(writes[i, 1]));
            }
            // Command 0 found the device at its new polling address, with the new preamble count.
            Assert.Contains("0 []", Sent(t));
            // The program's device object follows the polling address written by command 6.
            Assert.Equal(3, app.Service.Device.PollingAddress);
            Assert.Empty(app.TakeMessages());
        });
    }

    [Fact]
    public void ZeroAndSpanTakeThePvAsTheRangeEndsAndTheResetFlagButtonFollowsConfigurationChanged()
    {
        With("--type MPT3", t =>
        {
            Assert.False(Enabled("btnResetConfigurationChanged"));
            OnTab("btnZero");
            Assert.Equal("20.000", Shown("lowerRangeValueEditBox"));
            OnTab("btnSpan");
            Assert.Equal("20.000", Shown("upperRangeValueEditBox"));
            // Zero and Span each send their command (37, 36) and then read 15 to show the new
            // range.
            Assert.Equal(new[] { "37 []", "15 []", "36 []", "15 []" }, Sent(t));
            // The range writes set the device's configuration-changed flag; 38 clears it.
            Assert.True(Enabled("btnResetConfigurationChanged"));
            OnTab("btnResetConfigurationChanged");
            Assert.Equal(new[] { "38 []" }, Sent(t));
            Assert.False(Enabled("btnResetConfigurationChanged"));
            Assert.Empty(app.TakeMessages());
        });
    }

    [Fact]
    public void FixedCurrentAsksFirstAndEnablesTheMatchingDacTrim()
    {
        With("--type MPT3", t =>
        {
            Set("textBoxCurrentFixed", "4");
            // Cancel on the warning sends no 40 and leaves the DAC zero trim off.
            app.Answer = DialogResult.Cancel;
            OnTab("btnCurrentFixedSet");
            Assert.Equal(new[] { "WARNING: Loop should be removed from automatic control!" }, app.TakeMessages());
            Assert.Empty(Sent(t));
            Assert.False(Enabled("btnTrimDACZero"));

            app.Answer = DialogResult.OK;
            OnTab("btnCurrentFixedSet");
            Assert.Equal(new[] { "40 [" + Hex(4f) + "]" }, Sent(t));
            // A fixed 4 mA enables only the zero trim; 20 mA, below, enables only the gain trim.
            Assert.True(Enabled("btnTrimDACZero"));
            Assert.False(Enabled("btnTrimDACGain"));
            Set("textBoxMeasuredCurrent", "4.02");
            OnTab("btnTrimDACZero");
            Assert.Equal(new[] { "45 [" + Hex(4.02f) + "]" }, Sent(t));

            Set("textBoxCurrentFixed", "20");
            // app.Answer is still OK, so the warning is shown and accepted; the TakeMessages below
            // drops it.
            OnTab("btnCurrentFixedSet");
            Assert.False(Enabled("btnTrimDACZero"));
            Set("textBoxMeasuredCurrent", "19.97");
            OnTab("btnTrimDACGain");
            Assert.Equal(new[] { "40 [" + Hex(20f) + "]", "46 [" + Hex(19.97f) + "]" }, Sent(t));
            app.TakeMessages();

            // Leaving fixed mode (0 mA) is sent without asking.
            Set("textBoxCurrentFixed", "0");
            OnTab("btnCurrentFixedSet");
            Assert.Empty(app.TakeMessages());
            // 0 mA goes out as four zero bytes.
            Assert.Equal(new[] { "40 [00 00 00 00]" }, Sent(t));
            Assert.False(Enabled("btnTrimDACGain"));
        });
    }

    [Fact]
    public void MasterResetAndReturnToFactorySendTheirCommands()
    {
        With("--type MPT3", t =>
        {
            OnTab("btnReset");
            app.Ui(() => app.Get<RadioButton>("radioBtnRetToFactory2").Checked = true);
            OnTab("btnReturnToFactory");
            // 138 carries the number of the checked radio button, here 02.
            Assert.Equal(new[] { "42 []", "138 [02]" }, Sent(t));
            Assert.Empty(app.TakeMessages());
        });
    }

    [Fact]
    public void DeviceIdWriteIsFollowedBySetAsDefaultAtTheNewAddress()
    {
        With("--type MPT3 --id 77", t =>
        {
            // btnSetDeviceID is shown only with a registration; its menu item is bound to the same command.
            Set("textBoxDeviceID", "4660");
            app.Click("command199ToolStripMenuItem");
            // 4660 is 0x1234, which fills the last two bytes; the program sends 210 without a
            // further click.
            Assert.Equal(new[] { "199 [00 00 00 00 00 00 12 34]", "210 [00 00 00 00 00]" }, Sent(t));
            Assert.Equal(4660, app.Service.Device.DeviceIdNumber);
            Set("textBoxDeviceID", "?");
            app.Click("command0ToolStripMenuItem");
            // Command 0 at the new address reports the new id.
            Assert.Equal("4660", Shown("textBoxDeviceID"));
            Assert.Empty(app.TakeMessages());
        });
    }

    [Fact]
    public void LicenceCheckedWritesSendNothingUnregisteredAndWhatTheCheckGuardsWorks()
    {
        With("--type MPT3", t =>
        {
            // Unregistered, each of these items sends nothing and shows no message.
            foreach (string item in new[] { "command204ToolStripMenuItem", "command205ToolStripMenuItem", "command206ToolStripMenuItem", "command207ToolStripMenuItem", "command210ToolStripMenuItem" })
                app.Click(item);
            Assert.Empty(Sent(t));
            Assert.Empty(app.TakeMessages());

            // DoCommands is reached by name, past the menu item that sent nothing above.
            app.Guarded("DoCommands", new[] { 210 });
            // A PV unit that is not a temperature sends the limits in degC (32).
            app.Ui(() => app.Form.PVUnitsCode = CommonHartCmd.UniversalCommands.UnitsCodes.mV);
            Set("textBoxLowTempLimit", "-30");
            Set("textBoxHighTempLimit", "70");
            app.Guarded("ReadView207");
            app.Guarded("DoCommands", new[] { 207 });
            // The data is four zero bytes, the unit 20 (hex for 32), then the low and high limits
            // as big-endian floats.
            Assert.Equal(new[] { "210 [00 00 00 00 00]", "207 [00 00 00 00 00 20 " + Hex(-30f) + " " + Hex(70f) + "]" }, Sent(t));
            Set("textBoxLowTempLimit", "?");
            app.Click("command150ToolStripMenuItem");
            Assert.Equal("-30", Shown("textBoxLowTempLimit"));

            Set("textBoxTempCPU1", "0.5");
            Set("textBoxTempCPU0", "-2");
            app.Guarded("ReadView206");
            app.Guarded("DoCommands", new[] { 206 });
            Set("textBoxTempCPU1", "?");
            app.Click("command211ToolStripMenuItem");
            // The CPU value written through 206 reads back through 211.
            Assert.Equal("0.5", Shown("textBoxTempCPU1"));
            Assert.Empty(app.TakeMessages());
        });
    }

    [Fact]
    public void TransducerModeIsWrittenInHexAndReadBackAndTextThatIsNotHexSendsZero()
    {
        With("--type MPT3", t =>
        {
            // The Service tab with btnSetModPrzetwornika is removed unregistered; the menu item is bound to the same command.
            Set("textBoxModPrzetwornika", "FE");
            app.Click("command198ToolStripMenuItem");
            Set("textBoxModPrzetwornika", "?");
            app.Click("command151ToolStripMenuItem");
            Assert.Equal("FE", Shown("textBoxModPrzetwornika"));
            // FE is taken as hex, so the device holds 254.
            Assert.Equal(254, app.Service.Device.ModPrzetwornika);
            // Text that is not hex goes out as 00, as the third frame below shows.
            Set("textBoxModPrzetwornika", "zz");
            app.Click("command198ToolStripMenuItem");
            Assert.Equal(new[] { "198 [00 00 00 00 00 FE]", "151 []", "198 [00 00 00 00 00 00]" }, Sent(t));
        });
    }

    [Fact]
    public void HeadSensorLimitsAreReadAndWrittenAfterConfirmation()
    {
        With("--type MPT3", t =>
        {
            app.Click("command15ToolStripMenuItem");   // the limits are written in the device's PV unit, read here
            OnTab("readHeadLimitsButton");
            Assert.Equal("850.00", Shown("upperHeadSensorLimitTextBox"));
            Assert.Equal("-200.00", Shown("lowerHeadSensorLimitTextBox"));
            Set("upperHeadSensorLimitTextBox", "500");
            Set("lowerHeadSensorLimitTextBox", "-50");
            // No at the confirmation sends nothing, so only the 15 and 153 reads are logged.
            app.Answer = DialogResult.No;
            OnTab("setHeadLimitsButton");
            Assert.Equal(new[] { "15 []", "153 []" }, Sent(t));
            // Unregistered, the device's transducer mode is not switched around the write.
            app.Answer = DialogResult.Yes;
            OnTab("setHeadLimitsButton");
            // 154 carries unit 20 (32, degC) and then the upper and lower limits; 14 is read after
            // it.
            Assert.Equal(new[] { "154 [20 " + Hex(500f) + " " + Hex(-50f) + "]", "14 []" }, Sent(t));
            // One confirmation comes from the No and one from the Yes.
            Assert.Equal(new[] { "Confirm: Are you sure?", "Confirm: Are you sure?" }, app.TakeMessages());
            Set("upperHeadSensorLimitTextBox", "?");
            OnTab("readHeadLimitsButton");
            Assert.Equal("500.00", Shown("upperHeadSensorLimitTextBox"));
        });
    }

    [Fact]
    public void HeadSyncSyncsAndVerifiesTheBankAndVerifyAloneReportsAnUnsyncedBank()
    {
        With("--type MPT3", t =>
        {
            // The head sync group is shown only with a registration: its handlers are called
            // directly, with the device already in transducer mode 254 as they need.
            Set("textBoxModPrzetwornika", "FE");
            app.Click("command198ToolStripMenuItem");
            app.Click("command151ToolStripMenuItem");
            // Drops the mode-setup frames so only the sync frames are compared.
            Sent(t);
            // Bank index 2 becomes the last data byte of each frame.
            app.Ui(() => app.Get<ComboBox>("headSyncBankComboBox").SelectedIndex = 2);
            app.Job(() => app.Presenter.Command239(app.Form, EventArgs.Empty));
            // Verify alone, on a bank never synced, reports a mismatch.
            Assert.Equal(new[] { "Error: Verification error at byte 3!" }, app.TakeMessages());
            app.Job(() => app.Presenter.Command241(app.Form, EventArgs.Empty));
            app.Job(() => app.Presenter.Command239(app.Form, EventArgs.Empty));
            Assert.Empty(app.TakeMessages());
            // Sync sends 241 and then its own 239, which is why three 239s show for two verify
            // calls.
            Assert.Equal(new[] { "239 [00 00 00 00 00 02]", "241 [00 00 00 00 00 02]", "239 [00 00 00 00 00 02]", "239 [00 00 00 00 00 02]" }, Sent(t));
        });
    }

    [Fact]
    public void ChangeSecurityCodeRefusesAnEmptyOrNonHexCodeAndSendsBothCodes()
    {
        With("--type MPT3", t =>
        {
            // An empty old code is refused with "Invalid code" before anything is sent.
            AnswerDialog<MPT3Configurator.Dialogs.ChangeSecurityCodeDlg>("textBoxOldSecurityCode", "", "textBoxNewSecurityCode", "1234");
            OnTab("btnChangeSecurityCode");
            Assert.Equal(new[] { "Change security code: Invalid code" }, app.TakeMessages());
            // A new code with non-hex digits is refused in the same way.
            AnswerDialog<MPT3Configurator.Dialogs.ChangeSecurityCodeDlg>("textBoxOldSecurityCode", "0", "textBoxNewSecurityCode", "12XY");
            OnTab("btnChangeSecurityCode");
            Assert.Single(app.TakeMessages());
            Assert.Empty(Sent(t));

            // The data is the old code 0 as 00 00 00 00, then the new code's hex digits as bytes.
            AnswerDialog<MPT3Configurator.Dialogs.ChangeSecurityCodeDlg>("textBoxOldSecurityCode", "0", "textBoxNewSecurityCode", "12345678");
            OnTab("btnChangeSecurityCode");
            Assert.Empty(app.TakeMessages());
            // The old code no longer opens the device.
            OnTab("btnChangeSecurityCode");
            // The frame is the same as before, but the device now refuses it and the program
            // reports that.
            Assert.StartsWith("Change Customer security code: ", Assert.Single(app.TakeMessages()));
            Assert.Equal(new[] { "246 [00 00 00 00 12 34 56 78]", "246 [00 00 00 00 12 34 56 78]" }, Sent(t));
        });
    }

    [Fact]
    public void WriteProtectionNeedsAHexCodeAndReadsBackProtected()
    {
        With("--type MPT3", t =>
        {
            app.Ui(() => app.Get<RadioButton>("radioBtnWriteProtYes").Checked = true);
            // A code that is not hex shows one message and sends nothing.
            AnswerDialog<MPT3Configurator.Dialogs.EnterSecurityCodeDlg>("textBoxSecurityCode", "no");
            OnTab("btnSetWriteProtect");
            Assert.Single(app.TakeMessages());
            Assert.Empty(Sent(t));

            AnswerDialog<MPT3Configurator.Dialogs.EnterSecurityCodeDlg>("textBoxSecurityCode", "0");
            // 247 carries the code, then 01 for protection on.
            OnTab("btnSetWriteProtect");
            // Yes is unchecked locally, so it being checked again after 15 shows the radio follows
            // the device's reply.
            app.Ui(() => app.Get<RadioButton>("radioBtnWriteProtNo").Checked = true);
            app.Click("command15ToolStripMenuItem");
            Assert.True(app.Ui(() => app.Get<RadioButton>("radioBtnWriteProtYes").Checked));
            Assert.Equal(new[] { "247 [00 00 00 00 01]", "15 []" }, Sent(t));
            Assert.Empty(app.TakeMessages());
        });
    }
}
