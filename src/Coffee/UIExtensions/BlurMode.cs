namespace Coffee.UIExtensions
{
	/// <summary>
	/// Blur mode
	/// </summary>
	public enum BlurMode
	{
		/// <summary>
		/// No blur
		/// </summary>
		None,

		/// <summary>
		/// Fast
		/// </summary>
		FastBlur,

		/// <summary>
		/// Medium
		/// </summary>
		MediumBlur,

		/// <summary>
		/// Detailed
		/// </summary>
		DetailBlur,
	}
}
