/*
 * Registers with ResetManager at Start. On reset it moves the object back to its Start position,
 * resets its FollowPath if it has one, and stops its 2D body.
 */
using UnityEngine;
using Game;

public class LevelResetter : MonoBehaviour, IResetable
{
    Vector3 startPosition;

    void Start()
    {
        startPosition = transform.position;    
        ResetManager.GetInstance().AddRestable(this);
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
