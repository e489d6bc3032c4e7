namespace CodeStage.AdvancedFPSCounter
{
	/// <summary>
	/// Modes of the AFPSCounter object operations.
	/// </summary>
	public enum AFPSCounterOperationMode : byte
	{
		/// <summary>
		/// AFPSCounter will be fully disabled and do nothing.
		/// </summary>
		Disabled,
		/// <summary>
		/// Background and Normal carry no description here.
		/// </summary>
		Background,
		Normal,
	}
}
