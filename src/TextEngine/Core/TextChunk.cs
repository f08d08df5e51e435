/*
 * Abstract pooled base for parsed source pieces, with empty acquire and release hooks.
 */
namespace TextEngine.Core
{
	abstract class TextChunk : PoolableObject
	{
		protected TextChunk()
			: base()
		{
		}
		internal override void OnAcquire()
		{
		}
		internal override void OnRelease()
		{
		}
	}
}
