/*
 * Blend modes: normal is 0, additive is 1, multiply is 2 and screen is 3.
 */
namespace Spine {

	public enum BlendMode {
		normal,
		additive,
		multiply,
		screen
	}

}
