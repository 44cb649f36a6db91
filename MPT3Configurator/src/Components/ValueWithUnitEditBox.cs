/*
 * A user control that shows one number in a right-aligned text box with a unit label beside it,
 * backed by the ValueWithUnit held in `variable`. Typed text is not pushed into `variable` as the
 * user types; it is parsed only when Value is read, when Format is set or when ChangeUnit runs.
 * Every write formats the number with `format` and shows the unit's description. ChangeUnit
 * converts the stored number through ValueWithUnit.ChangeUnit, while the Unit setter only relabels
 * it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CommonHartCmd;
using CommonHartCmd.UniversalCommands;
using MPT2HartCmd2;

namespace MPT3Configurator.Components
{
    public partial class ValueWithUnitEditBox : UserControl 
    {
        private int editWidth;
        /// <summary>
        /// Protected so a subclass can swap in another ValueWithUnit type; the ValueWithUnit setter
        /// also replaces it.
        /// </summary>
        protected ValueWithUnit variable = new ValueWithUnit();
        private string format = "0.000";

        public ValueWithUnitEditBox()
        {
            InitializeComponent();
            // The constructor uses plain ToString for both the number and the unit, whereas the
            // later setters use `format` and the unit description.
            valueTextBox.Text = variable.Value.ToString();
            unitLabel.Text = variable.Unit.ToString();
            editWidth = valueTextBox.Size.Width;
        }

        public double Value
        {
            get
            {
                double value;
                // TryParse uses the current culture; empty or non-numeric text leaves the last
                // stored number in place and the text unchanged.
                if (double.TryParse(valueTextBox.Text, out value))
                {
                    variable.Value = value;
                }
                return variable.Value;
            }
            set
            {
                variable.Value = value;
                // With the default "0.000", setting 12.5 shows "12.500", using the culture's
                // decimal separator.
                valueTextBox.Text = variable.Value.ToString(format);
            }
        }

        public UnitsCodes Unit
        {
            get
            {
                return variable.Unit;
            }
            set
            {
                // Only relabels: a stored 20 stays 20 when the unit goes from Celsius to Kelvin.
                // Use ChangeUnit to convert.
                variable.Unit = value;
                unitLabel.Text = MPT2HartCmd2.Enum.GetDescription(value);
            }
        }

        public void ChangeUnit(UnitsCodes newUnit)
        {
            if (newUnit != variable.Unit )
            {
                // Reading Value first pulls any typed edit into `variable`, so the conversion
                // starts from what the user entered; 20 °C changed to Fahrenheit then shows
                // 68.000.
                variable.Value = Value;
                variable.ChangeUnit(newUnit);
                valueTextBox.Text = variable.Value.ToString(format);
                unitLabel.Text = MPT2HartCmd2.Enum.GetDescription(variable.Unit);
            }
        }

        public ValueWithUnit ValueWithUnit
        {
            set
            {
                // The reference is stored, not copied, so later edits through Value also change
                // the caller's object.
                variable = value;
                valueTextBox.Text = variable.Value.ToString(format);
                unitLabel.Text = MPT2HartCmd2.Enum.GetDescription(variable.Unit);
            }
        }

        public TextBox ValueTextBox
        {
            get
            {
                return valueTextBox;
            }
        }

        public Label UnitLabel
        {
            get
            {
                return unitLabel;
            }
        }

        public int EditBoxWidth
        {
            get
            {
                // Measured live from the text box each time it is read.
                return valueTextBox.Size.Width;
            }
        }

        public string Format
        {
            get
            {
                return format;
            }
            set
            {
                format = value;
                double v;
                // Parses the current text before reformatting so that a typed but unread value is
                // not lost when the format changes.
                if (double.TryParse(valueTextBox.Text, out v))
                {
                    variable.Value = v;
                }
                valueTextBox.Text = variable.Value.ToString(format);
            }
        }

        public bool ReadOnly
        {
            get
            {
                return valueTextBox.ReadOnly;
            }
            set
            {
                valueTextBox.ReadOnly = value;
            }
        }

    }

    /// <summary>
    /// Only the backing object differs. The text shown by the base constructor comes from the
    /// default object and is not refreshed after the swap.
    /// </summary>
    class RelativValueWithUnitEditBox : ValueWithUnitEditBox
    {
        public RelativValueWithUnitEditBox()
        {
            variable = new RelativValueWithUnit();
        }
    }
}
