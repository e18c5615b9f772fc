/*
 * Three effect area choices valued 0 to 2, starting at RectTransform.
 */
namespace Coffee.UIExtensions
{
	public enum EffectArea
	{
		RectTransform = 0,
		Fit           = 1,
		Character     = 2,
	}
}
