/*
 * Adds, on the owning client only, a box collider that slides along local x each Process call
 * after the combo setup. The slide grows 20 units per second and caps at 4, so the center moves
 * from x 0.5 to 4.5 in 0.2 seconds.
 */
using UnityEngine;

public class LFWideAttackZoneGUYCombo3 : LFWideAttackZoneGUYCombo
{
	private BoxCollider attackCollider;
	private float colliderMoveY;
	private Vector3 colliderCenter;
	
	public LFWideAttackZoneGUYCombo3 ()
	{
	}

	public override void StartEffect (LFActor actor, Vector3 pos, bool selfdelete = false, PlayerStatus cc = PlayerStatus.None, float ccduration = 0.0f, int damage = 0)
	{
		base.StartEffect (actor, pos, selfdelete);
		LFPlayer player = mOwner as LFPlayer;
		if (player.IsProcessIsMine()) {
			colliderCenter = new Vector3(0.5f , 0f , 0f);
			attackCollider = AddBoxCollider(colliderCenter, new Vector3(1f , LFSYSTEMCONST.mainCameraDistance, 5f));
			colliderMoveY = 0f;
		}
	}
	
	public override void Process ()
	{
		base.Process ();
		if (!isStart) return;
		// Remote clients never create the collider, so they skip the slide.
		if(attackCollider == null) return;
		
		colliderMoveY = Mathf.Min(4f, colliderMoveY + Time.deltaTime * 20f);
		Vector3 v = colliderCenter;
		v.x += colliderMoveY;
		attackCollider.center = v;
	}
}
