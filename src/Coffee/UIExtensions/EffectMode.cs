/*
 * Image effect modes valued 0 to 4, with None as zero.
 */
namespace Coffee.UIExtensions
{
	public enum EffectMode
	{
		None      = 0,
		Grayscale = 1,
		Sepia     = 2,
		Nega      = 3,
		Pixel     = 4,
	}
}
