namespace Util{
	/// <summary>
	/// Easing types for iTween
	/// </summary>
	public enum EasingType{
	
		/// <summary>
		/// Step is value 0, the default when no easing is chosen.
		/// </summary>
		Step,
		Linear,
		Sine,
		Quadratic,
		Cubic,
		Quartic,
		Quintic
	}
}
