namespace MPT3Configurator
{
    /// <summary>
    /// A temperature difference: the scales differ only by their factors, not by offsets.
    /// </summary>
    public class RelativValueWithUnit : ValueWithUnit
    {
        public RelativValueWithUnit()
        {
        }

        /// <summary>
        /// A difference of 10 K equals 18 degrees Rankine or Fahrenheit, so both scales share the
        /// factor 1.8 and Kelvin passes through unchanged.
        /// </summary>
        protected override double ConvertToRankine(double value)
        {
            return value * 1.8;
        }

        protected override double ConvertToKelvin(double value)
        {
            return value;
        }
        protected override double ConvertToFahrenheit(double value)
        {
            return value * 1.8;
        }
        protected override double ConvertFromRankine(double value)
        {
            return value / 1.8;
        }
        protected override double ConvertFromKelvin(double value)
        {
            return value;
        }
        /// <summary>
        /// Inverse of ConvertToFahrenheit: 18 becomes 10.
        /// </summary>
        protected override double ConvertFromFahrenheit(double value)
        {
            return value / 1.8;
        }
    }
}
