/*
 * Small internal enums for status severity, on/off, processing mode and match quality. The first
 * member of each is 0 and is the default value.
 */
namespace WeltaZo.Integration.Enumerations {
	internal enum StatusLevel {
		None,
		Info,
		Warning,
		Error
	}

	internal enum SwitchState {
		Off,
		On
	}

	internal enum ProcessingMode {
		Default,
		Batch,
		Interactive
	}

	internal enum MatchResult {
		None,
		Partial,
		Exact
	}

	internal enum ReservedOption {
		None
	}
}
