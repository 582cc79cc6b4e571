/*
 * Camera state contract: choose any object to follow, then call Update.
 */
namespace Game
{
	public interface ICameraFollowState
	{
		void FollowObject (System.Object obj);
		void Update();
	}
}
