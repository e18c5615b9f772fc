/*
 * Four color modes with fixed values from 0 to 3.
 */
namespace Coffee.UIExtensions
{
	public enum ColorMode
	{
		Multiply = 0,
		Fill     = 1,
		Add      = 2,
		Subtract = 3,
	}
}
