namespace WeltaZo.Carriers.Fsd
{
	/// <summary>
	/// Recipient type codes used in notifications
	/// </summary>
	class RecipientTypes
	{
		/// <summary>
		/// Static fields, not const: reassigning one changes the code every notification sends.
		/// </summary>
		public static string Sender = "SR";
		public static string ImmediateSupervisor = "ISR";
		public static string DepartmentSupervisor = "DSR";
		public static string AccountManager = "ASR";
	}

}
