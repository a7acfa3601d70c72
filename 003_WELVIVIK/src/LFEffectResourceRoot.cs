/*
 * Manages a pooled effect root whose visuals are split into Top, Mid and Bottom child roots, with
 * optional enemy variants named ETop, EMid and EBottom. These roots sit directly under the object,
 * or under a "Rotation" child if one exists. Every frame it can follow an owner transform and
 * re-place each root at its own height. After a set lifetime it hands itself to the effect prefab
 * pool for destruction. Team checks switch between the normal and enemy root sets, and after
 * Photon instantiation the owner is found from the first instantiation value.
 */
using UnityEngine;
/// <summary>
/// 이펙트 매니저 하고는 무관하고, 이펙트 root일때는 반드시 이 스크립트를 가져야 한다는 의미임.
/// </summary>
public class LFEffectResourceRoot : PhotonObjectPoolItem
{
    public bool isInverseView;
    /// <summary>
    /// CheckRoot fills these and requires Top, Mid and Bottom to exist, because calling .gameObject
    /// on a missing Find result throws.
    /// </summary>
    private GameObject topRoot;
    private GameObject midRoot;
    private GameObject bottomRoot;
    /// <summary>
    /// Enemy roots are optional and stay null when their child is absent.
    /// </summary>
    private GameObject eTopRoot;
    private GameObject eMidRoot;
    private GameObject eBottomRoot;

    protected bool isSelfDelete;          // 스스로 없어지는 이펙트의 경우 true 
    protected float lifeTime;             // 얼마나 있다가 사라질 것이냐
    protected float curDuration;          // 이펙트가 시작된후의 경과시간
    protected bool bFollow;               // 이펙트가 따라가는 오브젝트가 존재한다면 true 
    protected Transform ownerTransform;  // 이펙트가 따라 가는 오브젝트

    /// <summary>
    /// The value "center" uses the owner's center transform, and any other non-empty name is
    /// searched for among the owner's descendants.
    /// </summary>
    public string followTransformName = string.Empty;   // 이펙트가 따라 갈 때 플레이어의 어느 위치에서 따라갈 것인가
    public LFActor mOwner;
    public Transform rotationTrans;
    public bool isFollowOwner;          // 이펙트가 플레이어를 따라가는 녀석인가

    public override void OnActivePoolItem()
    {
        base.OnActivePoolItem();
    }

    void Awake()
    {
    }

    void Start()
    {
        CheckRoot();
    }

    /// <summary>
    /// 자동삭제
    /// </summary>
    public void SetSelfDelete(float duration)
    {
        // A duration of zero or less turns auto-delete off. For example, SetSelfDelete(2) removes
        // the effect about two seconds later, because elapsed time restarts at zero.
        if (duration <= 0.0f)
        {
            isSelfDelete = false;
            lifeTime = 0.0f;
        }
        else
        {
            isSelfDelete = true;
            lifeTime = duration;
        }

        curDuration = 0;
    }

    /// <summary>
    /// 이펙트 생성한놈 따라가게
    /// </summary>
    public void SetFollow(Transform trans)
    {
        bFollow = true;
        ownerTransform = trans;
    }

    public void CheckFollow(LFActor player)
    {
        // The owner is stored before the early returns, so it is recorded even when the effect
        // does not follow.
        mOwner = player;

        if (player == null)
        {
            return;
        }

        if (!isFollowOwner)
        {
            return;
        }

        var targetTrans = player.transform;

        if (followTransformName.Length > 0)
        {
            if (followTransformName == "center")
            {
                targetTrans = mOwner.GetCenterTransform();
            }
            else
            {
                targetTrans = Util.FindDeepChild(targetTrans, followTransformName);
            }

            // If the named or center transform is not found, the effect follows the owner's root
            // transform.
            if (targetTrans == null)
            {
                targetTrans = player.transform;
            }
        }

        SetFollow(targetTrans);
    }

    // Update is called once per frame
    void Update()
    {
        // SetSelfDelete never enables deletion with a lifetime of zero or less, so this guard only
        // matters if the fields are set some other way.
        if (isSelfDelete && lifeTime <= 0.0f) return;

        // Following runs before the lifetime check, so the effect still moves on the frame it
        // expires.
        if (bFollow && ownerTransform != null)
        {
            ChangePosition(ownerTransform.position);
        }

        if (isSelfDelete)
        {
            curDuration += Time.deltaTime;
            // For example, with lifeTime 1.5 at 60 fps the effect is destroyed after about 90
            // frames. The flag is cleared first so later frames do not request destruction again.
            // OnUpdate runs only for self-deleting effects that have not yet expired.
            if (curDuration >= lifeTime)
            {
                isSelfDelete = false;
                LFGameManager.EffectPrefabs.DestoryGameObject(gameObject, 0.0f);
            }
            else
            {
                OnUpdate();
            }
        }
    }

    /// <summary>
    /// 이펙트 하위에 차일드로 on off 시킬 효과들이 존재 한다면 차일드 에니메이션 처리한다.
    /// </summary>
    protected virtual void OnUpdate()
    {

    }

    private void CheckRoot()
    {
        GameObject effectEntity = gameObject;

        // When a "Rotation" child exists, all roots are searched beneath it instead of directly
        // under this object.
        if (transform.Find("Rotation"))
        {
            effectEntity = transform.Find("Rotation").gameObject;
        }

        // 필수 Top Root 
        topRoot = effectEntity.transform.Find("Top").gameObject;
        // 필수 Mid Root
        midRoot = effectEntity.transform.Find("Mid").gameObject;
        // 필수 Bottom Root
        bottomRoot = effectEntity.transform.Find("Bottom").gameObject;
        // Resetting before the optional lookups means a later call never keeps references to roots
        // that have since been removed.
        eTopRoot = null;
        eMidRoot = null;
        eBottomRoot = null;
        // 적일 경우 출력할 Root들
        if (effectEntity.transform.Find("ETop") != null)
        {
            eTopRoot = effectEntity.transform.Find("ETop").gameObject;
        }

        if (effectEntity.transform.Find("EMid") != null)
        {
            eMidRoot = effectEntity.transform.Find("EMid").gameObject;
        }

        if (effectEntity.transform.Find("EBottom") != null)
        {
            eBottomRoot = effectEntity.transform.Find("EBottom").gameObject;
        }
    }

    public void ChangePosition(Vector3 pos)
    {
        // CheckRoot runs on every call, so a following effect repeats these lookups every frame.
        CheckRoot();

        transform.position = pos;

        Vector3 _pos = pos;
        // Top is held at a fixed height from the system constant, whatever pos.y is. Mid keeps
        // pos.y, and Bottom is held at y = 1. For example, pos (3, 5, 7) puts Mid at (3, 5, 7) and
        // Bottom at (3, 1, 7).
        _pos.y = LFSYSTEMCONST.effectMaxDistance - 1000f;
        topRoot.transform.position = _pos;
        if (eTopRoot != null)
        {
            eTopRoot.transform.position = _pos;
        }

        _pos = pos;
        _pos.y = pos.y;
        midRoot.transform.position = _pos;
        if (eMidRoot != null)
        {
            eMidRoot.transform.position = _pos;
        }

        _pos = pos;
        _pos.y = 1f;
        bottomRoot.transform.position = _pos;
        if (eBottomRoot != null)
        {
            eBottomRoot.transform.position = _pos;
        }
    }

    public void ChangeAngle(float angle)
    {
        // Yaw is offset by -90 degrees, so an angle of 90 gives a yaw of 0 and an angle of 0 gives
        // -90.
        transform.eulerAngles = ((angle - 90) * Vector3.up);
    }

    public void AddCapsuleCollider(float radius)
    {
        CapsuleCollider col = Util.GetOrAddComponent<CapsuleCollider>(transform);
        // The capsule runs along the Y axis (direction 1) with a height taken from the camera
        // distance constant. A kinematic rigidbody without gravity lets trigger events fire
        // without physics moving the effect.
        col.radius = radius;
        col.height = LFSYSTEMCONST.mainCameraDistance;
        col.direction = 1;
        col.isTrigger = true;

        Rigidbody rigidB = Util.GetOrAddComponent<Rigidbody>(transform);
        rigidB.isKinematic = true;
        rigidB.useGravity = false;
        rigidB.angularDrag = 0;
    }

    /// <summary>
    /// 이펙트는 중력같은 영향을 받지 말아야 한다.
    /// </summary>
    public void AddBoxCollider(Vector3 center, Vector3 size)
    {
        BoxCollider col = Util.GetOrAddComponent<BoxCollider>(transform);
        col.center = center;
        col.size = size;
        col.isTrigger = true;

        Rigidbody rigidB = Util.GetOrAddComponent<Rigidbody>(transform);
        rigidB.isKinematic = true;
        rigidB.useGravity = false;
        rigidB.angularDrag = 0;
    }

    public void SetEnemyEffect()
    {
        // The switch happens only when all three enemy roots exist; otherwise the normal roots
        // stay visible.
        if (eTopRoot == null || eMidRoot == null || eBottomRoot == null) return;

        topRoot.SetActive(false);
        midRoot.SetActive(false);
        bottomRoot.SetActive(false);
        eTopRoot.SetActive(true);
        eMidRoot.SetActive(true);
        eBottomRoot.SetActive(true);
    }

    public void CheckAndSetEnemyEffect(LFActor player)
    {
        if (player == null) return;

        CheckRoot();

        // Normal visuals are restored first, so a pooled effect reused for a teammate does not
        // keep enemy visuals from an earlier use.
        topRoot.SetActive(true);
        midRoot.SetActive(true);
        bottomRoot.SetActive(true);

        if (eTopRoot == null || eMidRoot == null || eBottomRoot == null)
        {
            return;
        }

        eTopRoot.SetActive(false);
        eMidRoot.SetActive(false);
        eBottomRoot.SetActive(false);

        // Holding left Control shows the enemy variant whatever the owner's team.
        if (Input.GetKey(KeyCode.LeftControl))
        {
            // 정책 팀상관없이 무조건 다른것으로 보여짐
            SetEnemyEffect();
        }
        else
        {
            // 아군
            if (LFGameManager.Instance.Rule.IsMyTeam(player))
            {

            }
            else
            {
                SetEnemyEffect();
            }
        }
    }

    public virtual void OnPhotonInstantiate(PhotonMessageInfo info)
    {
        // Roots are placed at the spawn position before the owner is looked up.
        ChangePosition(transform.position);

        var pv = GetComponent<PhotonView>();
        if (pv == null || pv.instantiationData == null || pv.instantiationData.Length <= 0) return;
        // The first instantiation value is taken as the owner's actor key. A key of zero or less
        // leaves the default visuals in place.
        int actorkey = (int)pv.instantiationData[0];
        if (actorkey <= 0) return;

        mOwner = LFGameManager.Instance.ActorManager.GetPlayer(actorkey);
        CheckAndSetEnemyEffect(mOwner);
    }

    public void PlayParticle()
    {
        // GetComponentsInChildren skips inactive objects by default, so particles under
        // deactivated roots, such as the hidden root set, are not played.
        var particleArr = GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < particleArr.Length; i++)
        {
            particleArr[i].Play();
        }
    }

    public void StopParticle()
    {
        var particleArr = GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < particleArr.Length; i++)
        {
            particleArr[i].Stop();
        }
    }
}
