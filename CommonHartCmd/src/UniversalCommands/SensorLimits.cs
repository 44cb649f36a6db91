/*
 * Maps each sensor type to a fixed lower and upper measuring limit and serves them through two
 * indexer objects, so callers write SensorLimits.LowerSensorLimit[type] or
 * SensorLimits.UpperSensorLimit[type]. The static constructor fills one shared dictionary and
 * creates both indexers before any member is used, and nothing changes the table afterwards. A
 * type with no entry makes the indexer throw a new Exception whose inner exception is the original
 * lookup failure.
 */
using System;
using System.Collections.Generic;

namespace CommonHartCmd.UniversalCommands
{
    public static partial class SensorLimits
    {
        /// <summary>
        /// Keyed by SensorTypes; both nested indexers read this same table.
        /// </summary>
        private static Dictionary<SensorTypes, Range> limits;
        private static LowerSensorLimitIndexer lowerSensorLimit;
        private static UpperSensorLimitIndexer upperSensorLimit;

        /// <summary>
        /// Runs once, before first use. Add throws on a duplicate key, which would fail type
        /// initialization and make every later access throw.
        /// </summary>
        static SensorLimits()
        {
            limits = new Dictionary<SensorTypes, Range>();
            lowerSensorLimit = new LowerSensorLimitIndexer();
            upperSensorLimit = new UpperSensorLimitIndexer();

            limits.Add(SensorTypes.PT10_3850, new Range(-200, 850));
            limits.Add(SensorTypes.PT10_3916, new Range(-200, 850));
            limits.Add(SensorTypes.PT10_391, new Range(-200, 850));
            limits.Add(SensorTypes.PT50_3850, new Range(-200, 850));
            limits.Add(SensorTypes.PT50_3916, new Range(-200, 850));
            limits.Add(SensorTypes.PT50_391, new Range(-200, 850));
            limits.Add(SensorTypes.PT100_3850, new Range(-200, 850));
            limits.Add(SensorTypes.PT100_3916, new Range(-200, 630));
            limits.Add(SensorTypes.PT100_391, new Range(-200, 630));
            limits.Add(SensorTypes.PT200_3850, new Range(-200, 850));
            limits.Add(SensorTypes.PT500_3850, new Range(-200, 850));
            limits.Add(SensorTypes.PT500_391, new Range(-200, 850));
            limits.Add(SensorTypes.PT1000_3850, new Range(-200, 270));
            limits.Add(SensorTypes.PT98_3923, new Range(-200, 650));
            limits.Add(SensorTypes.Ni100, new Range(-60, 180));
            limits.Add(SensorTypes.Ni100_617G, new Range(-60, 180));
            limits.Add(SensorTypes.Cu50_426G, new Range(-60, 180));
            limits.Add(SensorTypes.Cu50_428, new Range(-60, 180));
            limits.Add(SensorTypes.Cu100, new Range(-50, 180));
            limits.Add(SensorTypes.Cu100_426G, new Range(-50, 180));
            limits.Add(SensorTypes.Cu100_428, new Range(-50, 180));
            // Example: LowerSensorLimit[SensorTypes.TC_B] returns 250 and
            // UpperSensorLimit[SensorTypes.TC_B] returns 1820.
            limits.Add(SensorTypes.TC_B, new Range(250, 1820));
            limits.Add(SensorTypes.TC_E, new Range(-200, 1000));
            limits.Add(SensorTypes.TC_J, new Range(-210, 1200));
            limits.Add(SensorTypes.TC_K, new Range(-200, 1372));
            limits.Add(SensorTypes.TC_N, new Range(-200, 1300));
            limits.Add(SensorTypes.TC_R, new Range(-50, 1768.1));
            limits.Add(SensorTypes.TC_S, new Range(-50, 1768.1));
            limits.Add(SensorTypes.TC_T, new Range(-200, 400));
            limits.Add(SensorTypes.TC_L, new Range(-200, 800));
            limits.Add(SensorTypes.TC_Lgost, new Range(-200, 800));
            // Infinite bounds for None and UserTable let any finite value lie inside the range;
            // NaN still compares outside.
            limits.Add(SensorTypes.None, new Range(Double.NegativeInfinity, Double.PositiveInfinity));
            limits.Add(SensorTypes.UserTable, new Range(Double.NegativeInfinity, Double.PositiveInfinity));
        }

        public static LowerSensorLimitIndexer LowerSensorLimit
        {
            get { return lowerSensorLimit; }
        }

        public static UpperSensorLimitIndexer UpperSensorLimit
        {
            get { return upperSensorLimit; }
        }

        public class LowerSensorLimitIndexer
        {
            public double this[SensorTypes sensor]
            {
                get
                {
                    try
                    {
                        // Types missing from the table, such as TC_C, TC_D, TC_G, TC_U and the
                        // codes 141 to 144, raise KeyNotFoundException here.
                        return limits[sensor].GetLower();
                    }
                    catch (Exception e)
                    {
                        // Rethrows as a plain Exception carrying the original as InnerException,
                        // so callers must catch Exception rather than KeyNotFoundException.
                        throw new Exception(EncodedStrings.Get(-734205254), e);
                    }
                }
            }
        }

        public class UpperSensorLimitIndexer
        {
            public double this[SensorTypes sensor]
            {
                get
                {
                    try
                    {
                        // Uses the same lookup and failure path as the lower indexer, reading the
                        // upper bound.
                        return limits[sensor].GetUpper();
                    }
                    catch (Exception e)
                    {
                        throw new Exception(EncodedStrings.Get(-734205059), e);
                    }
                }
            }
        }

        private sealed partial class Range
        {
            /// <summary>
            /// Stores the bounds as given without comparing them; every table entry passes the
            /// lower one first.
            /// </summary>
            public Range(double lower, double upper)
            {
                this.lower = lower;
                this.upper = upper;
            }

            private double lower;
            private double upper;

            public double GetLower() { return lower; }
            public double GetUpper() { return upper; }
        }
    }
}
