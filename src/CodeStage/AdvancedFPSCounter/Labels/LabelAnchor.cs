namespace CodeStage.AdvancedFPSCounter.Labels
{
	/// <summary>
	/// Describes what corner of the screen your text label or shadow will be anchored to.
	/// </summary>
	public enum LabelAnchor : byte
	{
		
		/// <summary>
		/// Text will be anchored to the Upper (Top) Left corner of the screen.
		/// </summary>
		UpperLeft,
		/// <summary>
		/// Text will be anchored to the Upper (Top) Right corner of the screen.
		/// </summary>
		UpperRight,
		/// <summary>
		/// Text will be anchored to the Lower (Bottom) Left corner of the screen.
		/// </summary>
		LowerLeft,
		/// <summary>
		/// Text will be anchored to the Lower (Bottom) Right corner of the screen.
		/// </summary>
		LowerRight,
	}
}
