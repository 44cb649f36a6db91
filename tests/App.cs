using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MPT3Configurator;
using MPT3Configurator.Presenters;
using MPT3Configurator.Services;

/// <summary>
/// The program as it starts: MPT3AppLuncher registers its services and commands and runs
/// MainForm on a UI thread of its own. Tests act on the form through Ui(), and start device jobs
/// through Job() or Click(), which return once the job has completed; message boxes are recorded
/// in Messages and answered with Answer, other dialogs go to OnDialog.
/// </summary>
public sealed class App
{
    static App instance;
    public static App Instance { get { lock (typeof(App)) return instance ?? (instance = new App()); } }

    public MainForm Form;
    public MainFormPresenter Presenter;
    public HartMasterService Service;
    public readonly List<string> Messages = new List<string>();
    public DialogResult Answer = DialogResult.OK;
    public Func<Form, bool> OnDialog;
    JobContext jobs;

    App()
    {
        ManualResetEvent ready = new ManualResetEvent(false);
        Thread ui = new Thread(() =>
        {
            // A port saved by an earlier run would be opened at start; the tests start with none.
            object settings = Type.GetType("MPT3Configurator.Properties.Settings, MPT3Configurator").GetProperty("Default").GetValue(null);
            settings.GetType().GetProperty("CommunicationPort").SetValue(settings, "");
            MPT3AppLuncher launcher = new MPT3AppLuncher();
            EventHandler idle = null;
            idle = delegate
            {
                Application.Idle -= idle;
                // Mono would put its own context back whenever a control is made.
                WindowsFormsSynchronizationContext.AutoInstall = false;
                jobs = new JobContext(SynchronizationContext.Current);
                SynchronizationContext.SetSynchronizationContext(jobs);
                Form = Application.OpenForms.OfType<MainForm>().First();
                Presenter = Field<MainFormPresenter>(Form, "presenter");
                Service = (HartMasterService)Presenter.HartMasterService;
                System.Windows.Forms.Timer watch = new System.Windows.Forms.Timer { Interval = 50 };
                watch.Tick += delegate { Watch(); };
                watch.Start();
                ready.Set();
            };
            Application.Idle += idle;
            launcher.Run();
        });
        ui.SetApartmentState(ApartmentState.STA);
        ui.IsBackground = true;
        ui.Start();
        ready.WaitOne();
    }

    void Watch()
    {
        foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
        {
            if (!f.Visible || f.Modal == false && f.GetType().Name != "MessageBoxForm")
                continue;
            if (f.GetType().Name == "MessageBoxForm")
            {
                lock (Messages) Messages.Add(f.Text + ": " + Field<string>(f, "msgbox_text"));
                f.DialogResult = Answer;
            }
            else if (OnDialog != null && OnDialog(f))
                continue;
        }
    }

    public static T Field<T>(object o, string name)
    {
        for (Type t = o.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (f != null) return (T)f.GetValue(o);
        }
        throw new MissingFieldException(o.GetType().Name, name);
    }

    /// <summary>A control or component of MainForm, by its field name.</summary>
    public T Get<T>(string name) { return Field<T>(Form, name); }

    public void Ui(Action action) { Form.Invoke(action); }
    public T Ui<T>(Func<T> func) { return (T)Form.Invoke(func); }

    /// <summary>
    /// Runs the action on the UI thread, then waits until every background job (a BackgroundWorker
    /// run of the presenter) has run its completion handler, which sets the window after a job.
    /// Not for use while automatic refresh keeps starting jobs.
    /// </summary>
    public void Job(Action action)
    {
        Ui(action);
        jobs.WaitIdle();
    }

    /// <summary>Clicks a menu item, tool strip item or button as a user would, and waits for its job.</summary>
    public void Click(string name)
    {
        Job(() =>
        {
            object item = Field<object>(Form, name);
            if (item is ToolStripItem) ((ToolStripItem)item).PerformClick();
            else ((Button)item).PerformClick();
        });
    }

    /// <summary>Opens the transmitter's port through the presenter's OpenPort path and searches for it.</summary>
    public void Connect(Transmitter transmitter)
    {
        Ui(() => Presenter.OpenPort(Form, new OpenPortEventArgs(transmitter.Port, true)));
        Click("toolStripBtnSearch");
        TakeMessages();
    }

    /// <summary>Closes the port and leaves the window as a test found it: first tab, no dialog handler.</summary>
    public void Disconnect()
    {
        OnDialog = null;
        Answer = DialogResult.OK;
        Ui(() => Presenter.ClosePort(Form, EventArgs.Empty));
        Ui(() => Get<TabControl>("tabControl1").SelectedIndex = 0);
        TakeMessages();
    }

    /// <summary>Runs a private presenter method: what a licence check or a confirmation box guards.</summary>
    public void Guarded(string method, params object[] args)
    {
        MethodInfo m = typeof(MainFormPresenter).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
        Job(() => m.Invoke(Presenter, args));
    }

    /// <summary>The text a control or tool strip item of MainForm shows.</summary>
    public string Text(string name)
    {
        return Ui(() =>
        {
            object o = Get<object>(name);
            return o is ToolStripItem ? ((ToolStripItem)o).Text : ((Control)o).Text;
        });
    }

    /// <summary>
    /// The UI thread's synchronization context, which a BackgroundWorker posts its progress and
    /// completion handlers to. It counts the jobs started and the handlers posted but not yet
    /// returned; a job ends once its completion handler has returned.
    /// </summary>
    sealed class JobContext : SynchronizationContext
    {
        readonly SynchronizationContext ui;
        int pending;

        public JobContext(SynchronizationContext ui) { this.ui = ui; }

        public override SynchronizationContext CreateCopy() { return this; }
        public override void Send(SendOrPostCallback d, object state) { ui.Send(d, state); }
        public override void Post(SendOrPostCallback d, object state)
        {
            Count(1);
            ui.Post(s => { try { d(s); } finally { Count(-1); } }, state);
        }
        public override void OperationStarted() { Count(1); }
        // Called right after the completion handler is posted: the job counts until both posts have run.
        public override void OperationCompleted() { Post(s => Count(-1), null); }

        void Count(int change)
        {
            lock (this) { pending += change; Monitor.PulseAll(this); }
        }

        public void WaitIdle()
        {
            lock (this)
                while (pending > 0)
                    if (!Monitor.Wait(this, 120000))
                        throw new TimeoutException("a device job did not complete");
        }
    }

    public List<string> TakeMessages()
    {
        lock (Messages) { List<string> m = new List<string>(Messages); Messages.Clear(); return m; }
    }
}
