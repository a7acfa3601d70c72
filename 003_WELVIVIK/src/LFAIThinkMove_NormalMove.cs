/// <summary>
/// Picks a wander destination when no status ranked above MOVE is set. In Story mode this is a
/// route point; otherwise it is a point 3 units ahead along the current facing.
/// </summary>
public class LFAIThinkMove_NormalMove : LFAIThinkBase {
	public LFAIThinkMove_NormalMove()
	{
	}

	public override bool UpdateLogic(float delta) {
		if (mAIData.status > AIPlayerStatus.MOVE) {
			return false;
		}
		
		UnityEngine.Vector3 nextMove = UnityEngine.Vector3.zero;
		if (LFGameManager.Instance.gameMode == LFGameManager.GameMode.Story) {
			nextMove = GetNextMovePosStory(mOwner.transform.position);
		} else {
			nextMove = GetNextMovePos(mOwner.transform.position, mOwner.CurrentRotation, 3f, true, true);
		}
		
		// Vector3.zero marks "no destination", so a point exactly at the origin counts as none,
		// resetting status to None and clearing both targets.
		if (nextMove != UnityEngine.Vector3.zero) {
			mAIData.status = AIPlayerStatus.MOVE;
		} else {
			mAIData.status = AIPlayerStatus.None;
			mAIData.targetPlayer = null;
			mAIData.targetPosition = UnityEngine.Vector3.zero;
			return false;
		}
		
		mAIData.targetPlayer = null;
		mAIData.targetPosition = nextMove;
		
		return true;
	}
}
