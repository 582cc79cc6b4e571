/*
 * A path-following platform registered with ResetManager. Reset restores its Start position,
 * resets its FollowPath and zeroes its 2D velocity.
 */
using UnityEngine;
using Game;

public class MovinPlatform : MonoBehaviour, IResetable
{
    Vector3 startPosition;

    FollowPath followPath;

    /// <summary>
    /// Looks up the FollowPath lazily so SetStopped works even when called before Start.
    /// </summary>
    void Init()
    {
        if (followPath == null)
            followPath = GetComponent<FollowPath>();
    }

    void Start() 
    {
        Init();
        startPosition = transform.position;
        ResetManager.GetInstance().AddRestable(this);
    }

	public void SetStopped(bool value) 
	{
        Init();
        followPath.SetStopped(value);
	}

    public virtual void Reset()
    {
        transform.position = startPosition;
        FollowPath path = GetComponent<FollowPath>();
        if (path != null)
        {
            path.Reset();
        }

        if (rigidbody2D != null)
            rigidbody2D.velocity = Vector2.zero;
    }
}
