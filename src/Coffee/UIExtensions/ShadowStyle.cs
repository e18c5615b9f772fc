namespace Coffee.UIExtensions
{
	/// <summary>
	/// Shadow style.
	/// </summary>
	public enum ShadowStyle
	{
		/// <summary>
		/// As the first member, None is 0 and the default style.
		/// </summary>
		None,
		/// <summary>
		/// Shadow effect.
		/// </summary>
		Shadow,

		/// <summary>
		/// Outline effect.
		/// </summary>
		Outline,


		/// <summary>
		/// Outline (8 direction) effect.
		/// </summary>
		Outline8,

		/// <summary>
		/// Shadow (3 direction) effect.
		/// </summary>
		Shadow3,
	}
}
