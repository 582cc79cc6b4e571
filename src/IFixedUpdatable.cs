/// <summary>
/// Gives access to an object's IFixedUpdate helper.
/// </summary>
public interface IFixedUpdatable
{
	IFixedUpdate GetFixedUpdate();
}
