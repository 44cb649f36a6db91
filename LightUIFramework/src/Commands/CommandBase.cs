/*
 * Ties one named command to any number of WinForms controls and tool strip items. Each added
 * invoker's Click, or a combo box's SelectedIndexChanged, is routed to OnInvokerClick.
 * OnInvokerClick wraps the original event args with the command name and raises Action. Enabled
 * and Visible are write-only and push their value onto every invoker held at that moment, so
 * invokers added later keep their own state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LightUIFramework.Commands
{
    public class CommandBase
    {
        private string name;

        /// <summary>
        /// Subscribed by CommandsManager.RegisterCommand. With no subscriber a click does nothing.
        /// </summary>
        public event EventHandler<CommandEventArgs> Action;
        
        /// <summary>
        /// Controls, combo boxes included, share this list. Tool strip items are kept apart because
        /// ToolStripItem does not derive from Control.
        /// </summary>
        private List<Control> invokers = new List<Control>();
        private List<ToolStripItem> toolInvokers = new List<ToolStripItem>();

        public CommandBase(string name)
        {
            this.name = name;
        }

        public string Name
        {
            get { return name; }
        }

        public bool Enabled
        {
            set { ChangeEnabled(value); }
        }

        public bool Visible
        {
            set { ChangeVisible(value); }
        }

        public void AddInvoker(Control control)
        {
            invokers.Add(control);
            // Adding the same control twice subscribes twice, so one click raises Action twice.
            control.Click += OnInvokerClick;
        }

        public void AddInvoker(ToolStripItem item)
        {
            toolInvokers.Add(item);
            item.Click += OnInvokerClick;
        }

        /// <summary>
        /// A ComboBox matches this overload rather than the Control one, so selection changes, not
        /// clicks, fire the command. Only the static type at the call site decides which overload
        /// runs.
        /// </summary>
        public void AddInvoker(ComboBox combo)
        {
            invokers.Add(combo);
            combo.SelectedIndexChanged += OnInvokerClick;
        }

        /// <summary>
        /// A combo passed here as a plain Control has SelectedIndexChanged unhooked as well.
        /// </summary>
        public void RemoveInvoker(Control control)
        {
            // Controls not in the list are ignored. Remove drops a single entry, so a control that
            // was added twice is still held once.
            if (invokers.Contains(control))
            {
                control.Click -= OnInvokerClick;
                if (control is ComboBox)
                    ((ComboBox)control).SelectedIndexChanged -= OnInvokerClick;
                invokers.Remove(control);
            }
        }

        public void RemoveInvoker(ToolStripItem item)
        {
            if (toolInvokers.Contains(item))
            {
                item.Click -= OnInvokerClick;
                toolInvokers.Remove(item);
            }
        }

        public void RemoveInvoker(ComboBox combo)
        {
            if (invokers.Contains(combo))
            {
                combo.SelectedIndexChanged -= OnInvokerClick;
                invokers.Remove(combo);
            }
        }

        private void OnInvokerClick(object sender, EventArgs args)
        {
            // The command's name travels with the args so CommandsManager can pick the right
            // handler list, while the sender stays the control that fired.
            CommandEventArgs ee = new CommandEventArgs(name, args);
            if (Action != null)
                Action(sender, ee);
        }

        /// <summary>
        /// Only invokers still in the lists are changed; a removed invoker keeps the state it last
        /// received.
        /// </summary>
        private void ChangeEnabled(bool enable) 
        {
            foreach (Control c in invokers)
            {
                c.Enabled = enable;
            }

            foreach (ToolStripItem item in toolInvokers)
            {
                item.Enabled = enable;
            }
        }

        private void ChangeVisible(bool visible)
        {
            foreach (Control c in invokers)
            {
                c.Visible = visible;
            }

            foreach (ToolStripItem item in toolInvokers)
            {
                item.Visible = visible;
            }
        }

    }
}
