/*
 * A millisecond stopwatch over the high-resolution performance counter: Start records the counter,
 * and Duration rereads it and scales by the frequency read once in the constructor.
 */
using System;
using System.Runtime.InteropServices;
namespace SerialInterface {
	public class Timer {
		private long startTime;
		private long stopTime;
		private long frequency;
		[DllImport ("Kernel32.dll", EntryPoint = "QueryPerformanceCounter")]
		private static extern bool QueryPerformanceCounter (out long count);
		[DllImport ("Kernel32.dll", EntryPoint = "QueryPerformanceFrequency")]
		private static extern bool QueryPerformanceFrequency (out long frequency);
		public Timer () {
			if (!QueryPerformanceFrequency (out frequency)) {
				throw new Exception ();
			}
		}
		public bool Start () {
			return QueryPerformanceCounter (out startTime);
		}
		public bool Stop () {
			return QueryPerformanceCounter (out stopTime);
		}
		public double Duration () {
			if (!Stop ()) {
				return double.PositiveInfinity;
			}
			return (double)(stopTime - startTime) / (double)frequency * 1000;
		}
		/// <summary>
		/// Busy-spins without sleeping until waitTime milliseconds have passed since the last
		/// Start; if reading the counter fails, Duration is infinite and the wait ends at once.
		/// </summary>
		public void Wait (double waitTime) {
			do {
			} while (Duration () < waitTime);
		}
	}
}
