namespace GameAnalyticsSDK
{
	/// <summary>
	/// Defines the severity of an error log.
	/// </summary>
	public enum GAErrorSeverity
	{
		/// <summary>Undefined.</summary>
		Undefined,
		/// <summary>This severity.</summary>
		Debug,
		/// <summary>This severity.</summary>
		Info,
		/// <summary>This severity.</summary>
		Warning,
		/// <summary>This severity.</summary>
		Error,
		/// <summary>This severity.</summary>
		Critical
	}

	/// <summary>
	/// Defines the status of a progression.
	/// </summary>
	public enum GAProgressionStatus
	{
		/// <summary>Undefined.</summary>
		Undefined,
		/// <summary>This status.</summary>
		Start,
		/// <summary>This status.</summary>
		Complete,
		/// <summary>This status.</summary>
		Fail
	}

	/// <summary>
	/// Defines the gender.
	/// </summary>
	public enum GAGender
	{
		/// <summary>Undefined.</summary>
		Undefined,
		/// <summary>This gender.</summary>
		male,
		/// <summary>This gender.</summary>
		female
	}
	/// <summary>
	/// Defines if a flow is source or sink.
	/// </summary>
	public enum GAResourceFlowType
	{
		/// <summary>Undefined.</summary>
		Undefined,
		/// <summary>This resource flow type.</summary>
		Source,
		/// <summary>This resource flow type.</summary>
		Sink
	}
}
