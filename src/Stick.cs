/*
 * Attaches a colliding object tagged Player to this object's parent with a HingeJoint2D at the
 * contact offset, locking the player's rotation. It subscribes to the player's
 * vector-draw-finished and death events; either one calls UnStick, which removes the joint and
 * unsubscribes. When MoveOnPlayerStick is set and the player's strategy allows it, the linked
 * platform runs while a player is stuck and is stopped otherwise. Start reads CameraScript and
 * LevelManager from the main camera, and collisions use both.
 */
using System.Collections.Generic;
using UnityEngine;

public class Stick : MonoBehaviour
{
    private CameraScript cameraScript;
    private LevelManager levelManager;

    public MovinPlatform platform;

    public bool MoveOnPlayerStick;

    private Dictionary<GameObject, HingeJoint2D> joins = new Dictionary<GameObject, HingeJoint2D>();

    // Use this for initialization
    void Start()
    {
        cameraScript = Camera.main.GetComponent<CameraScript>();
        levelManager = Camera.main.GetComponent<LevelManager>();

        if (MoveOnPlayerStick && platform != null)
        {
            platform.SetStopped(true);
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.gameObject.tag == "Player")
        {
            PlayerScript player = collision.collider.gameObject.GetComponent<PlayerScript>();

            if (MoveOnPlayerStick && platform != null 
                && player.PlayerStrategy.CanTurnMovePlatform())
            {
                platform.SetStopped(false);
            }
            
            // joins maps each player object to its joint, and Dictionary.Add rejects a key already
            // present. UnStick must therefore run before the same object sticks here again.
            HingeJoint2D joint = transform.parent.gameObject.AddComponent<HingeJoint2D>();
            GameObject gameObject = collision.gameObject;
            joins.Add(gameObject, joint);
            joint.connectedBody = gameObject.GetComponent<Rigidbody2D>();
            joint.connectedBody.fixedAngle = true;

            if (!levelManager.IsInReplay)
            {
                cameraScript.FollowOnPlayer();
            }

            // Turns the world offset into the parent's unrotated frame for the anchor. With the
            // parent at 90 degrees about z, an offset of (1, 0) becomes (0, -1).
            Vector3 diff = gameObject.transform.position - transform.position;
            diff = Quaternion.Euler(-transform.parent.eulerAngles) * diff;
            Vector2 anchor = new Vector2(diff.x, diff.y);
            joint.anchor = anchor;

            gameObject.GetComponent<PlayerScript>().onVectorDrawFinished += Stick_onVectorDrawFinished;
            gameObject.GetComponent<PlayerScript>().onPlayerDead += Stick_onPlayerDead;
        }
    }

    void Stick_onPlayerDead(PlayerScript player)
    {
        UnStick(player);
    }

    void Stick_onVectorDrawFinished(PlayerScript player, Vector3 pos)
    {
        UnStick(player);
    }

    private void UnStick(PlayerScript player)
    {
        if (platform != null && MoveOnPlayerStick && player.PlayerStrategy.CanTurnMovePlatform())
        {
            platform.SetStopped(true);
        }

        HingeJoint2D joint = null;
        // A player with no joint here is skipped, but its event handlers are removed either way.
        if (joins.TryGetValue(player.gameObject, out joint))
        {
            joint.connectedBody.fixedAngle = false;
            joint.connectedBody = null;

            Destroy(joint);
            joins.Remove(player.gameObject);
        }

        player.onVectorDrawFinished -= Stick_onVectorDrawFinished;
        player.onPlayerDead -= Stick_onPlayerDead;
    }
}
