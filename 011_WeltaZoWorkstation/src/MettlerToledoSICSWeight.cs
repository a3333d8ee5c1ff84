/*
 * Wraps a raw scale reply for the ScaleWeight parser. The first four characters are dropped and
 * the rest trimmed, replies under four characters are only trimmed, and the parsed Weight is kept.
 */
using System;
using WeltaZo.Workstation.Resources;
using TELMELIN.CubiScan.Mt.Client;

namespace WeltaZo.Workstation {
	public partial class PeripheralUserControl {

	private class MettlerToledoSICSWeight {

		public MettlerToledoSICSWeight(string input) {

			var toParse = FormatInput(input);
			ScaleWeight weight = new ScaleWeight(toParse);
			this.Weight = weight.Weight;
		}

		private static string FormatInput(string input) {

			if (string.IsNullOrEmpty(input)) return string.Empty;
			if (input.Length < 4) return input.Trim();

			return input.Substring(4).Trim();
		}

		public decimal Weight { get; set; }
	}
	}
}
