/*
 * Sizes a 2D trigger box for a player's aim and reports which actors fall inside it. SetAim must
 * run first, because it caches the BoxCollider2D, size and owner that the bounds query and the
 * trigger callbacks rely on. While an attackable, living actor stays in the box, the public aimed
 * flag is raised. When connected, only the locally owned player does this.
 */
using UnityEngine;
using System.Collections.Generic;

public class LFPlayerAim : MonoBehaviour
{
    private int                 distance;
    private LFPlayer            player;
    private BoxCollider2D       boxCollider;
    private Vector2             aimSize;

    public bool aimed = false;

    public void SetAim(int dist, Vector2 size, LFPlayer actor)
    {
        boxCollider = GetComponent<BoxCollider2D>();

        distance = dist;
        aimSize = size;
        boxCollider.size = aimSize;

        player = actor;
    }

    public List<LFActor> GetActorListInAim()
    {
        // Returns null until SetAim has cached the collider.
        if (boxCollider == null)
            return null;

        var collisionList = LFGameManager.GetCollisionActors((Vector2)boxCollider.bounds.min, (Vector2)boxCollider.bounds.max, player);

        return collisionList;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!player) return;

        if (!LFDataManager.systemInfo.autoaim)
            return;

        if (!player.photonView.isMine)
            return;
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (!player)
            return;

        // Offline, every instance evaluates aim; online, only the local player's copy does.
        if (PhotonNetwork.connected && !player.photonView.isMine)
            return;

        var actor = collision.GetComponent<LFActor>();

        var attackable = LFGameManager.Instance.Rule.IsAttackableTarget(actor, player);
        if (!attackable)
            return;

        if (actor.statusEffectManager.CurrentDie()) { aimed = false; return; }

        aimed = true;
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
    }

    private void AimedFalse()
    {
        aimed = false;
    }

    void OnDestroy()
    {
        
    }
}
