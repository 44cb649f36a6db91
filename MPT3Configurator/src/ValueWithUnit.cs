/*
 * Pairs a double with a HART unit code and converts between units by passing through a base unit:
 * Celsius for the temperature units, mV for Volt and Ohm for kOhm. ChangeUnit rewrites the stored
 * number and unit, while the indexer reads or writes in another unit without changing the stored
 * unit. The temperature formulas are virtual so a subclass can replace them. Units not listed in
 * the switches pass through unchanged, and comparison also happens in the base unit.
 */
using System;
using MPT2HartCmd2;
using CommonHartCmd;
using CommonHartCmd.UniversalCommands;

namespace MPT3Configurator
{
    public class ValueWithUnit : IComparable<ValueWithUnit>
    {
        private double value;
        private UnitsCodes unit;
        /// <summary>
        /// The default is 0 °C.
        /// </summary>
        public ValueWithUnit()
        {
            value = 0.0;
            unit = UnitsCodes.Celsius;
        }
        public ValueWithUnit(double value, UnitsCodes unit)
        {
            this.unit = unit;
            this.value = value;
        }
        public ValueWithUnit(byte[] buffer, int index, byte unit)
        {
            byte[] b = new byte[4];
            // The buffer holds a big-endian IEEE single; the bytes are reversed so BitConverter
            // reads them correctly on a little-endian host. At least four bytes must follow index.
            b[3] = buffer[index++];
            b[2] = buffer[index++];
            b[1] = buffer[index++];
            b[0] = buffer[index++];
            // Widening to double keeps the float's error, so 0.1f becomes about 0.10000000149.
            double value = BitConverter.ToSingle(b, 0);
            // The unit byte is cast as-is, with no range check.
            this.unit = (UnitsCodes)unit;
            this.value = value;

        }
        public UnitsCodes Unit
        {
            get
            {
                return unit;
            }
            set
            {
                unit = value;
            }
        }
        public void ChangeUnit(UnitsCodes newUnit)
        {
            if (unit != newUnit)
            {
                // 68 °F to Kelvin: (68 - 32) / 1.8 = 20 °C, then 20 + 273.15 = 293.15.
                double valueC = ConvertFromUnit(value, unit);
                value = ConvertToUnit(valueC, newUnit);
                unit = newUnit;
            }
        }
        public double Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value;
            }
        }

        /// <summary>
        /// Inside this indexer `unit` is the parameter and hides the field. In the getter `value`
        /// is the field, but in the setter it is the assigned number.
        /// </summary>
        public double this[UnitsCodes unit]
        {
            get
            {
                if (unit != this.unit)
                {
                    double valueC = ConvertFromUnit(value, this.unit);
                    return ConvertToUnit(valueC, unit);
                }
                else
                    return value;
            }

            set
            {
                // The assigned number is taken to be in the given unit and stored in this object's
                // unit; with a Celsius object, this[Kelvin] = 300 stores 26.85.
                double valueC = ConvertFromUnit(value, unit);
                this.value = ConvertToUnit(valueC, this.unit);
            }
        }

        public override string ToString()
        {
            return String.Format("{0} [{1}]", value.ToString("0.000"), CommonHartCmd.Enum.GetDescription(unit));
        }

        /// <summary>
        /// Maps a base-unit number to the target unit, so 1500 mV becomes 1.5 V. Both units must be
        /// in one family, since the pair is not checked: Celsius to Volt would just divide by 1000.
        /// </summary>
        protected double ConvertToUnit(double value, UnitsCodes unit)
        {
            switch (unit)
            {
                case UnitsCodes.Fahrenheit:
                    return ConvertToFahrenheit(value);
                case UnitsCodes.Kelvin:
                    return ConvertToKelvin(value);
                case UnitsCodes.Rankine:
                    return ConvertToRankine(value);
                case UnitsCodes.Celsius:
                case UnitsCodes.mV:
                case UnitsCodes.Ohm:
                    return value;
                case UnitsCodes.Volt:
                case UnitsCodes.kOhm:
                    return value / 1000.0;
                default:
                    return value;

            }
        }

        /// <summary>
        /// The inverse of ConvertToUnit: Volt and kOhm multiply by 1000, so 2 kOhm becomes 2000
        /// Ohm.
        /// </summary>
        protected double ConvertFromUnit(double value, UnitsCodes unit)
        {
            switch (unit)
            {
                case UnitsCodes.Fahrenheit:
                    return ConvertFromFahrenheit(value);
                case UnitsCodes.Kelvin:
                    return ConvertFromKelvin(value);
                case UnitsCodes.Rankine:
                    return ConvertFromRankine(value);
                case UnitsCodes.Celsius:
                case UnitsCodes.mV:
                case UnitsCodes.Ohm:
                    return value;
                case UnitsCodes.Volt:
                case UnitsCodes.kOhm:
                    return value * 1000.0;
                default:
                    return value;

            }
        }

        protected virtual double ConvertToRankine(double value)
        {
            // 0 °C gives 273.15 × 1.8 = 491.67 °R, the offset that ConvertFromRankine subtracts.
            return (value + 273.15) * 1.8;
        }

        protected virtual double ConvertToKelvin(double value)
        {
            return value + 273.15;
        }
        protected virtual double ConvertToFahrenheit(double value)
        {
            return value * 1.8 + 32.0;
        }
        protected virtual double ConvertFromRankine(double value)
        {
            return (value - 491.67) / 1.8;
        }
        protected virtual double ConvertFromKelvin(double value)
        {
            return value - 273.15;
        }
        protected virtual double ConvertFromFahrenheit(double value)
        {
            return (value - 32.0) / 1.8;
        }

        public int CompareTo(ValueWithUnit other)
        {
            // Both sides go to the base unit first, so 1 V sorts above 999 mV; a null `other`
            // throws when its Value is read.
            double thisV = ConvertFromUnit(value, unit);
            double otherV = ConvertFromUnit(other.Value, other.Unit);
            return thisV.CompareTo(otherV);
        }
    }
}
