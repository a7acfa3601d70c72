/*
 * Plays an actor's sound effects from its animation and actions. It finds an
 * LFPlayerAnimatorController on this object or a parent and hooks its state-enter, move, run and
 * fire callbacks. Once that controller exposes an LFActor owner, it also hooks the owner's attack
 * and charge-attack callbacks. Each callback picks one serialized AudioData slot, and
 * PlayAudioData plays a clip from it on the single AudioSource, so a new sound restarts that
 * source. Update keeps the object under the owner's position at height zero.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class LFAniAudioHelper : MonoBehaviour
{
    /// <summary>
    /// Shared by every sound; its 3D settings are fixed in Awake, while spatialBlend is rewritten
    /// by the move, run, fire-loop and state-enter paths but not by attacks.
    /// </summary>
    AudioSource audioSource;

    public AudioData attack;
    public AudioData hit;
    public AudioData stun;
    public AudioData skill;
    public AudioData air;
    public AudioData aya;
    public AudioData down;
    public AudioData fire;
    public AudioData fire_loop;
    public AudioData win;
    public AudioData move;
    public AudioData run;

    public AudioData charge;

	/// <summary>
	/// Slots from here to exhaust are chosen only in OnStateEnter, and all except bossAttack1pre
	/// only when owner.isBoss is true.
	/// </summary>
	[Space(50f)]
	public AudioData bossAttack1pre;
	public AudioData bossAttack1;
	public AudioData bossAttack2pre;
	public AudioData bossAttack2;
	public AudioData bossAttack3pre;
	public AudioData bossAttack3;
	public AudioData jumpend;
	public AudioData bossAttack4pre;
	public AudioData bossAttack4loop;
	public AudioData bossAttack4;
	public AudioData bossAttack5pre;
	public AudioData bossAttack5;

    public AudioData phaseReady;
    public AudioData phase1;
    public AudioData phase2;
	public AudioData exhaust;

    private Transform parent;

    private bool isMine;
    public LFActor owner;
    private LFPlayerAnimatorController playerAnimatorController;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        // Fully 3D with linear falloff from 0.1 to 25 units; isMine stays false, so sounds are 3D
        // until an owner that IsMine is found.
        audioSource.playOnAwake = false;
        audioSource.spatialBlend = 1f;
        audioSource.rolloffMode = AudioRolloffMode.Linear;
        audioSource.minDistance = 0.1f;
        audioSource.maxDistance = 25f;
        
        isMine = false;
        transform.localScale = Vector3.one;
    }

    void Start()
    {
        // Requires an LFPlayerAnimatorController on this object or a parent; these four hooks are
        // added even when no owner exists yet.
        playerAnimatorController = GetComponentInParent<LFPlayerAnimatorController>();
        playerAnimatorController.stateEnterDelegate += OnStateEnter;
        playerAnimatorController.onMoveStartDelegate += OnMoveStart;
        playerAnimatorController.onRunStartDelegate += OnRunStart;
        playerAnimatorController.onFireStartDelegate += OnFireLoopStart;

        // owner may still be null here; Update repeats this lookup every frame until it is set.
        owner = playerAnimatorController.owner;
        if (owner)
        {
            isMine = owner.IsMine;
            RegistDelegate();
            parent = owner.transform;
        }
    }

    /// <summary>
    /// Called once for each owner that is found; a second call for the same owner would add each
    /// handler again.
    /// </summary>
    void RegistDelegate()
    {
        owner.onAttackDelegate += Attack;
        owner.onChargeAttackDelegate += ChargeAttack;
    }

    void UnregestDelegate()
    {
        if (!owner)
            return;
        owner.onAttackDelegate -= Attack;
        

        owner.onChargeAttackDelegate -= ChargeAttack;
    }

    void OnDestroy()
    {
        if (owner)
            UnregestDelegate();
    }

    void Update()
    {
        if (!owner)
        {
            owner = playerAnimatorController.owner;
            if (owner)
            {
                isMine = owner.IsMine;
                RegistDelegate();
                parent = owner.transform;
            }
        }
        if (!parent)
            return;
        // With the owner at (3, 2, 5), the source is placed at (3, 0, 5).
        transform.position = new Vector3(parent.position.x, 0, parent.position.z); // casting to vector 2
    }

    public void Attack()
    {
        PlayAudioData(attack);
    }

    public void ChargeAttack()
    {
        PlayAudioData(charge);
    }

    void PlayAudioData(AudioData playAudioData)
    {
        if (playAudioData == null)
            return;

        if (playAudioData.audioClips == null || playAudioData.audioClips.Length == 0)
            return;

        if (playAudioData.audioClips.Length == 1)
        {
            audioSource.clip = playAudioData.audioClips[0];
        }
        else
        {
            // Random.Range with int arguments excludes the upper bound, so three clips give an
            // index from 0 to 2, each equally likely.
            audioSource.clip = playAudioData.audioClips[Random.Range(0, playAudioData.audioClips.Length)];
        }

        if (audioSource.clip != null)
            audioSource.PlayDelayed(playAudioData.delay);
    }

    void OnMoveStart()
    {
        // The owner's own move sound plays 2D and other actors' sounds play 3D; the blend stays
        // until the next path sets it.
        audioSource.spatialBlend = isMine? 0 : 1f;
        PlayAudioData(move);
    }

    void OnRunStart()
    {
        audioSource.spatialBlend = isMine ? 0 : 1f;
        PlayAudioData(run);
    }

    void OnFireLoopStart()
    {
        audioSource.spatialBlend = isMine ? 0 : 1f;
        PlayAudioData(fire_loop);
    }

    /// <summary>
    /// The first matching state name wins, and an unmatched state returns without touching the
    /// source. owner.isBoss is read only when a boss state name matches, so a non-boss actor
    /// entering att1 fails every later test and plays nothing.
    /// </summary>
    void OnStateEnter(AnimatorStateInfo stateInfo)
    {
        AudioData audioData = null;

        if (stateInfo.IsName("behit"))
            audioData = hit;
        else if (stateInfo.IsName("stun"))
            audioData = stun;
        else if (stateInfo.IsName("skill"))
            audioData = skill;
        else if (stateInfo.IsName("air"))
            audioData = air;
        else if (stateInfo.IsName("aya"))
            audioData = aya;
        else if (stateInfo.IsName("down"))
            audioData = down;
        else if (stateInfo.IsName("fire"))
            audioData = fire;
        else if (stateInfo.IsName("Winning"))
            audioData = win;

		else if (stateInfo.IsName("att1_pre"))
			audioData = bossAttack1pre;
		else if (stateInfo.IsName("att1") && owner.isBoss)
			audioData = bossAttack1;
		else if (stateInfo.IsName("att2pre") && owner.isBoss)
			audioData = bossAttack2pre;
		else if (stateInfo.IsName("att2") && owner.isBoss)
			audioData = bossAttack2;
		else if (stateInfo.IsName("att3pre") && owner.isBoss)
			audioData = bossAttack3pre;
		else if (stateInfo.IsName("att3") && owner.isBoss)
			audioData = bossAttack3;
		else if (stateInfo.IsName("jumpend") && owner.isBoss)
			audioData = jumpend;
		else if (stateInfo.IsName("att4pre") && owner.isBoss)
			audioData = bossAttack4pre;
		else if (stateInfo.IsName("att4") && owner.isBoss)
			audioData = bossAttack4;
		else if (stateInfo.IsName("att5pre") && owner.isBoss)
			audioData = bossAttack5pre;
		else if (stateInfo.IsName("att5") && owner.isBoss)
			audioData = bossAttack5;
		
        else if (stateInfo.IsName("phase_ready") && owner.isBoss)
            audioData = phaseReady;
        else if (stateInfo.IsName("phase1") && owner.isBoss)
            audioData = phase1;
        else if (stateInfo.IsName("phase2") && owner.isBoss)
            audioData = phase2;
		else if (stateInfo.IsName("exhaust") && owner.isBoss)
			audioData = exhaust;

		else
            return;

        // State sounds are always 3D, undoing any 2D blend left by a move, run or fire-loop sound.
        audioSource.spatialBlend = 1f; // defalut
        PlayAudioData(audioData);
    }
}

[System.Serializable]
public class AudioData
{
    public float delay;
    public AudioClip[] audioClips;
}
