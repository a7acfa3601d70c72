public class LFAIProcess_WakeUp : LFAIProcessBase {
	public LFAIProcess_WakeUp()
	{
	}

	public override bool UpdateLogic(float delta) {
		if (mOwner.statusEffectManager.IsDown() || mOwner.statusEffectManager.IsAir())
		{
			// 여기선 Accel로 하면, 공중이나 다운상태에서 움직이는 현상 발생
			mOwner.OnAttack(mOwner.CurrentRotation);			
			return true;
		}
		
		return false;
	}
}
