/*
 * Default player rules: magnet capture and platform turning are allowed, and death resets the
 * level through the main camera's script.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerStrategy : IPlayerStrategy{
	protected CameraScript camera;

	protected PlayerScript player;

   /// <summary>
   /// Private, so every instance is built with a player.
   /// </summary>
   private PlayerStrategy() {}

   public PlayerStrategy(PlayerScript player){
      this.player=player;
	  camera=Camera.main.GetComponent<CameraScript>();
   }

   public virtual bool CanBeCapturedByMagnite(){
   	  return true;
   }

   public virtual bool Die(){
   	player.Stick( true );
		player.rigidbody2D.gravityScale = 1f;
	  player.StopJumping();
	  player.MoveStrategy.StopEvents();
      camera.ResetLevel();
      return true;
   } 

   public virtual bool CanTurnMovePlatform(){
   	  return true;
   }

   public virtual void Die(float time){
   		// A positive delay freezes the player and fades out, then Unity invokes the player's Die
   		// by name after that many seconds; zero or less dies at once.
   		if(time>0){
   			player.Stick( true );
            player.ScreenFader.EndScene();
            player.Invoke("Die",time);
   		}else{
   			player.Die();
   		}
   }  
}
