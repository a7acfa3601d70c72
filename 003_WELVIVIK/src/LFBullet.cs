/*
 * Creates projectile effect objects and runs the lifetime, hit and network-finish logic they
 * share, while subclasses override movement and ending. CreateBullet builds a prefab through
 * Photon (packing firing data as instantiation data) or locally, attaches the bullet component and
 * calls Fire at once. Remote clients rebuild the same state in OnPhotonInstantiate from that data.
 * Fire sets the owner, the weapon data and a lifetime of maxDistance / speed, and Update drives
 * Process to count that time. Trigger contacts go to OnHitBlock or OnHitActor, which lead to OnHit
 * and BulletFinish, and the owner's process sends BulletFinishRPC so remote copies end too.
 */
using UnityEngine;

public class LFBullet : MonoBehaviour
{
    /// <summary>
    /// Extra firing value. It is set from the param argument in CreateBullet, or from instantiation
    /// data slot 5 on remote copies, before Fire runs. LFBulletLKCharge casts it to a Vector3.
    /// </summary>
    public object networkParam = 0.0f;

    protected LFWeaponBase weaponBase;

    protected Vector3 startPos;
    public bool isStart;

    protected int comboCount;

    [HideInInspector]
    public LFWeaponData curWeaponData;       //공격력 같은 무기 데이터

    protected LFActor mOwner;   //누가 발사 했나? 그걸 가르킴.
    /// <summary>
    /// Passed to LFTileSet.IsHitBlock in OnTriggerEnter. It stays 0 unless a subclass sets it, as
    /// LFBulletLKCharge does.
    /// </summary>
    protected int blockPassLevel;   //직선형 탄환일 때 몬스터 뚫고 지날 수 있는 레벨

    protected float bulletDuration; //총알의 생존시간
    protected float curDuration;    //총알이 끝나려면 현재 시간이 어느정도 되었나?

    virtual public void SetOwner(LFActor player)
    {
        mOwner = player;
    }

    public void SetStartPosition(Vector3 pos)
    {
        startPos = pos;
    }

    /// <summary>
    /// Returns null while loading or when the prefab could not be created. The order of the object
    /// array below is what OnPhotonInstantiate reads back by index: 0 owner view ID, 1 combo, 2
    /// start position, 3 angle, 4 target view ID, 5 param.
    /// </summary>
    public static LFBullet CreateBullet<T>(string resname, LFActor owner, LFWeaponBase weaponbase, int combo, Vector3 startpos, float angle, LFActor target = null, object param = null, bool isNetwork = true) where T : LFBullet
    {
        //총알 생성

        if (LFGameManager.Instance.LoadingManager.IsLoading())
        {
            return null;
        }

        // 0 means no target. OnPhotonInstantiate only looks up a target when this value is above
        // 0.
        int viewID = target != null ? target.photonView.viewID : 0;
        Vector3 rotation = Util.AngleToEulerAngles(angle);

        GameObject resource = null;
        if (isNetwork)
        {
            resource = LFGameManager.EffectPrefabs.CreateGameObjectWithPhoton(resname, startpos, rotation, new object[] { owner.photonView.viewID, combo, startpos, angle, viewID, param });
        }
        else
        {
            resource = LFGameManager.EffectPrefabs.CreateGameObject(resname, startpos, rotation);
        }

        if (resource == null)
        {
            return null;
        }
        resource.transform.eulerAngles = rotation;

        LFEffectResourceRoot resourceRoot = resource.GetComponent<LFEffectResourceRoot>();
        if (resourceRoot)
        {
            // Schedules removal after 5 seconds, apart from the bullet's own lifetime check.
            resourceRoot.SetSelfDelete(5f);
            resourceRoot.ChangePosition(startpos);

            resourceRoot.CheckAndSetEnemyEffect(owner);
        }

        // Adds the component if the prefab lacks it. networkParam is set before Fire so that Fire
        // overrides such as LFBulletLKCharge can read it.
        T bullet = Util.GetOrAddComponent<T>(resourceRoot.gameObject);
        if (bullet)
        {
            bullet.networkParam = param;
            bullet.Fire(weaponbase, combo, startpos, angle, target);
        }
        return bullet;
    }

    public LFActor GetOwner()
    {
        return mOwner;
    }

    public LFWeaponData GetWeaponData()
    {
        return curWeaponData;
    }

    public int GetComboCount()
    {
        return comboCount;
    }

    virtual protected LFWeaponData CreateWeaponData(LFActor owner, int combo)
    {
        return owner.GetWeaponData(combo);
    }
    virtual public void Fire(LFWeaponBase weapon, int combo, Vector3 pos, float angle, LFActor target = null)
    {
        weaponBase = weapon;
        // Hands off to the protected overload with the weapon's owner and current data. Remote
        // copies reach that overload from OnPhotonInstantiate instead.
        Fire(weapon.mOwner, weapon.GetWeaponData(), combo, pos, angle, target);
    }
    virtual protected void Fire(LFActor owner, LFWeaponData weaponData, int combo, Vector3 pos, float angle, LFActor target = null)  // 총알 발사
    {
        mOwner = owner;
        curWeaponData = weaponData;
        comboCount = combo;

        startPos = pos;
        isStart = true;

        // Lifetime in seconds for travelling maxDistance at speed. For example, maxDistance 10 and
        // speed 20 give 0.5 s. A speed of 0 gives Infinity or NaN, and then the >= check in
        // Process is never true.
        bulletDuration = curWeaponData.maxDistance / curWeaponData.speed;
        curDuration = 0;
    }

    /// <summary>
    /// Gives the horizontal angle from pos toward the target, or returns the given angle unchanged
    /// when there is no target.
    /// </summary>
    protected float CheckTargetPlayerAngle(LFActor target, Vector3 pos, float angle) //타겟이 있으면 타겟방향으로, 없으면 제자리
    {
        if (target == null)
        {
            return angle;
        }
        //타겟이 있으면 타겟방향으로 변경
        Vector3 dir = target.transform.position - pos;
        dir = dir.normalized;
        dir.y = 0;
        float angle2 = Util.Vector3ToDegree(dir);
        return angle2;
    }

    virtual public void Process()
    {
        if (curWeaponData == null)
        {
            return;
        }

        if (isStart == false)
        {
            return;
        }

        // Time only builds up while the bullet is started. Reaching bulletDuration ends it as a
        // miss (hitted false).
        curDuration += Time.deltaTime;
        if (curDuration >= bulletDuration)
        {
            BulletFinish(false);
            PhotonView resPhoton = GetComponent<PhotonView>();
            // Only a synced game whose owner's process is local broadcasts the timeout, so remote
            // copies end on the owner's timing.
            if (resPhoton != null && mOwner != null &&
                mOwner.photonView != null && LFGameManager.IsCreateObjectWithSync() && mOwner.IsProcessIsMine())
            {
                resPhoton.RPC("BulletFinishRPC", PhotonTargets.Others, (object)false);
            }
        }
    }

    virtual public void OnHit(Vector3 pos)
    {
        if (weaponBase)
        {
            weaponBase.OnHitbullet(pos);
        }

        // Ends locally first. Then, in a synced game with a local owner, it tells the other
        // clients to end their copies as hits.
        BulletFinish(true);
        if (LFGameManager.IsCreateObjectWithSync() && mOwner.IsProcessIsMine()) //몬스터와 방장만 destroy관리
        {
            PhotonView resPhoton = GetComponent<PhotonView>();
            if (resPhoton)
            {
                resPhoton.RPC("BulletFinishRPC", PhotonTargets.Others, (object)true);
            }
        }
    }

    virtual protected void OnHitActor(LFActor actor)
    {
        // Damage reaches the actor before the bullet finishes.
        actor.OnHit(mOwner, curWeaponData);
        OnHit(transform.position);
    }

    virtual protected void OnHitBlock(LFTileSet tileset)
    {
        // The owner's status effects adjust the base damage through the ref parameter before the
        // tile takes it.
        int damage = curWeaponData.baseDamage;
        mOwner.statusEffectManager.GetAttackerDamage(ref damage);
        tileset.OnHitedBlock(damage, mOwner);
        OnHit(transform.position);
    }

    virtual protected void OnHitBlock(LFMapFenceItem fenceItem)
    {
        OnHit(transform.position);
    }

    /// <summary>
    /// The base version only hides the object. Subclasses replace it with effects, pooling or
    /// destruction.
    /// </summary>
    virtual protected void BulletFinish(bool hitted)
    {
        gameObject.SetActive(false);
    }

    [PunRPC]
    protected void BulletFinishRPC(bool hitted, PhotonMessageInfo info)
    {
        // Ignores the RPC while isStart is false. That covers copies that were never fired, and
        // subclasses that clear isStart when they finish.
        if (isStart == false)
        {
            return;
        }
        BulletFinish(hitted);
    }

    /// <summary>
    /// Checks run in this order: tiles, then fences, then attackable actors. A tile that fails the
    /// degree check stops all checks, and a tile that IsHitBlock lets pass falls through to the
    /// fence and actor checks.
    /// </summary>
    virtual protected void OnTriggerEnter(Collider other)
    {
        if (isStart == false)
        {
            return;
        }

        LFTileSet tileset = other.GetComponent<LFTileSet>();
        if (tileset)
        {
            if (!IsHitableBlockByDegree(tileset))
            {
                return;
            }

            if (tileset.IsHitBlock(blockPassLevel))
            {
                OnHitBlock(tileset);
                return;
            }
        }
        LFMapFenceItem fenceItem = other.GetComponent<LFMapFenceItem>();
        if (fenceItem)
        {
            OnHitBlock(fenceItem);
            return;
        }
        LFActor actor = other.GetComponent<LFActor>();
        if (actor)
        {
            // Actors that the rule says are not attackable are ignored, and the bullet keeps
            // going.
            bool isAttackable = LFGameManager.Instance.Rule.IsAttackableTarget(mOwner, actor);
            if (isAttackable)
            {
                OnHitActor(actor);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.activeSelf == false)
        {
            return;
        }
        // In a synced game with a sleeping owner, the bullet is scheduled for destruction and
        // hidden instead of processed.
        if (LFGameManager.IsCreateObjectWithSync() && mOwner != null && mOwner.GetSleepModeFlag())  //몬스터랑 방장만 총알 삭제
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(gameObject, 0.1f);
            gameObject.SetActive(false);
            return;
        }
        Process();
    }

    /// <summary>
    /// Remote rebuild of a bullet made by CreateBullet. It reads the instantiation data by the same
    /// indexes and calls the protected Fire with weapon data looked up from the combo. It returns
    /// early for missing data, an unknown owner, or an owner whose process is local, because
    /// CreateBullet already fired that copy.
    /// </summary>
    virtual public void OnPhotonInstantiate(PhotonMessageInfo info)
    {
        PhotonView res_photon = GetComponent<PhotonView>();
        if (res_photon == null || res_photon.instantiationData == null || res_photon.instantiationData.Length <= 0)
        {
            return;
        }

        // Slot 0 holds the owner's view ID, which is used as the key for the actor lookup.
        int owner_sid = (int)res_photon.instantiationData[0];
        if (owner_sid <= 0)
        {
            return;
        }
        LFActor user = LFGameManager.Instance.ActorManager.GetActor(owner_sid);
        if (user == null)
        {
            return;
        }
        if (user.IsProcessIsMine())
        {
            return;
        }
        int combo = (int)res_photon.instantiationData[1];
        Vector3 pos = (Vector3)res_photon.instantiationData[2];
        float angle = (float)res_photon.instantiationData[3];

        int viewID = (int)res_photon.instantiationData[4];
        LFActor target = null;
        if (viewID > 0)
        {
            target = LFGameManager.Instance.ActorManager.GetActor(viewID);
        }

        networkParam = res_photon.instantiationData[5];

        Fire(user, CreateWeaponData(user, combo), combo, pos, angle, target);
    }

    /// <summary>
    /// Subclasses can override this to skip tiles. Returning false makes OnTriggerEnter return
    /// before the fence and actor checks.
    /// </summary>
    public virtual bool IsHitableBlockByDegree(LFTileSet block)
    {
        return true;
    }

    /// <summary>
    /// The owner's process and ownerless bullets destroy the object after duration. Remote copies
    /// whose owner is known are only hidden.
    /// </summary>
    public void DestroyBullet(float duration = 0.2f, bool delcomp = true)
    {
        if (mOwner != null && mOwner.IsProcessIsMine())
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(gameObject, duration);
            return;
        }

        if(mOwner == null)
        {
            LFGameManager.EffectPrefabs.DestoryGameObject(gameObject, duration);
            return;
        }

        gameObject.SetActive(false);
    }
}
