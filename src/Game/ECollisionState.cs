/*
 * Collision phases (enter, stay and exit) plus NOTHING, passed to move strategies.
 */
namespace Game
{
	public enum ECollisionState
	{
		NOTHING,
		COLLISION_ENTER,
		COLLISION_STAY,
		COLLISION_EXIT,
	}
}
