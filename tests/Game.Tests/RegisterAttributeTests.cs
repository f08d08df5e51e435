/*
 * Checks that the container builds the Shape subclass whose ShapeAttribute lists a key, and throws
 * NotRegisterdClass for an unlisted key.
 */
using PellevoLib.CS;
using Xunit;

public class RegisterAttributeTests
{
	public class ShapeAttribute : RegisterAttribute
	{
		public ShapeAttribute(params string[] keys) : base(keys) { }
	}

	public abstract class Shape { }

	[Shape("square", "box")]
	public class Square : Shape { }

	[Fact]
	public void CreatesTheClassMarkedWithTheKey()
	{
		// "box" is Square's second key, so a key in any position resolves.
		Assert.IsType<Square>(RegisterAttributeContainer<Shape, ShapeAttribute>.CreateEmptyObject("box"));
		Assert.Throws<NotRegisterdClass>(() => RegisterAttributeContainer<Shape, ShapeAttribute>.CreateEmptyObject("circle"));
	}
}
