/*
 * Single-method contract for objects that can be reset to an initial state.
 */
namespace Game
{
	public interface IResetable
	{
		void Reset ();
	}
}
