/*
 * Pairs a settable parameterIndex with the ParameterTexture exposed as ptex.
 */
namespace Coffee.UIExtensions
{
	public interface IParameterTexture
	{
		int parameterIndex{ get; set; }
		ParameterTexture ptex{ get; }
	}
}
