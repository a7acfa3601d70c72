/*
 * Splits touch input by screen half: a press in the left half starts movement, and a press in the
 * right half opens the attack pad and starts a charge that fires an attack on release. Each
 * movement touch is tracked by its NGUI finger id and its index in Input.touches. On release, the
 * finger id decides whether movement stops or the charge is fired. Update cleans up when every
 * finger has lifted, re-sends the move offset each frame while a finger is held, and cancels a
 * charge once the player gets noAttackInput. Arrow keys, Space and Return drive the same player
 * calls, and BlockInput switches all of it off.
 */
using UnityEngine;

public class LFChargeControlPanel : LFInputControlPanel
{
    /// <summary>
    /// Limit in screen pixels between press and release. Below it the attack counts as a tap and
    /// takes its angle from the player's facing or auto-target instead of the drag direction.
    /// </summary>
    const float AUTOTARGET_CHECK_LENGTH = 30f;
    /// <summary>
    /// Set by StartCharge and cleared by EndCharge, Update or the cancel paths. While it is set, a
    /// second StartCharge does nothing.
    /// </summary>
    bool chargeStart = false;

    public LFControllerBase attackController;

    Vector3 startAttackPosition;
    bool isAttackMove = false;
    bool isAttackDrag = false;

    bool blockInput;

    int moveZoneTouchIndex = -1; //index of the touch in Input.touches
    /// <summary>
    /// Finger id of the move touch, or -1 when no touch is moving. A release with any other id is
    /// handled as an attack release.
    /// </summary>
    int moveZoneTouchId = -1;
    int attackZoneTouchIndex = -1;
    int attackZoneTouchId = -1;

    Vector3 lastDir;
    /// <summary>
    /// Arrow-key bit mask from the previous frame. It lets StopMove run only on the frame the last
    /// arrow is let go.
    /// </summary>
    byte lastKeyPress = 0;
    /// <summary>
    /// Bit flags that are OR-ed together, so a diagonal such as Up|Right (1|8 = 9) is a single
    /// switch case.
    /// </summary>
    enum KeyNum : byte
    {
        Up = 1,
        Down = 2,
        Left = 4,
        Right = 8,
    }

    /// <summary>
    /// Advances the watched player, skipping game-over and boss players, with at most one try per
    /// player. A result of -2, or a skipped player, keeps the loop going, while any other negative
    /// result ends it and is passed on unchanged. With zero players it returns without selecting
    /// anyone.
    /// </summary>
    void WatchModeClick()
    {
        int selectIndex = -2;
        int count = LFGameManager.Instance.ActorManager.GetPlayerCount();
        int index = 0;
        while (selectIndex == -2)
        {
            if (index >= count) return;
            selectIndex = LFGameManager.Instance.OnNextWatchPlayer();
            if (selectIndex >= 0)
            {
                LFPlayer player = LFGameManager.Instance.ActorManager.GetPlayerFromIndex(selectIndex);
                if (player.isGameOver || player.isBoss) selectIndex = -2;
            }
            index++;
        }
        LFGameManager.Instance.OnSelectWatchPlayer(selectIndex);
    }

    public override void OnPress(bool isPressed)
    {
        // In watch mode a press only cycles the watch target, and a release falls through to the
        // normal handling below.
        if (LFGameManager.isWatchMode)
        {
            if (isPressed)
            {
                WatchModeClick();
                return;
            }
        }
        if (blockInput) return;
        base.OnPress(isPressed);
        //define index of the touch which is the current even touch
        int currentTouchIndex = GetCurrentTouchIndex();

        if (isPressed)
        {
            Vector3 touchPosition = GetTouchPos(currentTouchIndex);
            // if we are in move zone and we dont have currently a touche index assigned, we move
            bool isInMove = MoveControlZone(touchPosition);
            // The left half goes to movement and everything else to attack plus charge. A second
            // left-half press while a move is active is ignored by MoveControl.
            if (isInMove)
            {
                Debug.Log("press in move : " + currentTouchIndex);
                MoveControl(currentTouchIndex, touchPosition);
            }
            else
            {
                Debug.Log("press in charge : " + currentTouchIndex);
                AttackControl(currentTouchIndex, touchPosition);
                StartCharge(touchPosition);
            }
        }

        //RELEASE
        else
        {
            // move interaction, we stop it
            if (moveZoneTouchId == GetCurrentTouchId())
            {
                Debug.Log("release in move : " + currentTouchIndex);
                isMove = false;
                isDrag = false;
                moveZoneTouchIndex = -1;
                moveZoneTouchId = -1;
                StopMove();
            }
            // special attack interaction, we fire
            else
            {
                Debug.Log("release in charge : " + currentTouchIndex);
                // Any release that is not the move finger ends the charge and resets the attack
                // pad, so EndCharge runs even when no charge was started.
                Vector3 touchPosition = GetTouchPos(currentTouchIndex);
                EndCharge(touchPosition);
                if (attackController)
                {
                    attackController.FinishMove();
                }
            }
        }
    }

    /// <summary>
    /// Only the first move finger is captured. startDragMovePos becomes the baseline for the
    /// offsets that OnDrag and Update send through OnMove.
    /// </summary>
    void MoveControl(int currentTouchIndex, Vector3 currentTouchPosition)
    {
        if (isMove)
            return;

        isMove = true;
        isDrag = false;

        moveZoneTouchIndex = currentTouchIndex;
        moveZoneTouchId = GetCurrentTouchId();

        startDragMovePos = currentTouchPosition;
        if (controller)
        {
            controller.StartMove(currentTouchPosition);
        }
    }

    /// <summary>
    /// Unlike MoveControl this has no guard, so a new attack press replaces the stored finger and
    /// start position.
    /// </summary>
    void AttackControl(int currentTouchIndex, Vector3 currentTouchPosition)
    {
        isAttackMove = true;
        isAttackDrag = false;

        attackZoneTouchIndex = currentTouchIndex;
        attackZoneTouchId = GetCurrentTouchId();

        startAttackPosition = currentTouchPosition;
        if (attackController)
        {
            attackController.StartMove(currentTouchPosition);
        }
    }

    /// <summary>
    /// A drag that arrives with neither a move nor an attack recorded is treated as a fresh press.
    /// </summary>
    public override void OnDrag(Vector2 pos)
    {
        if (blockInput) return;
        if (!IsEnableInput())
        {
            return;
        }

        if (!isMove && !isAttackMove)
        {
            OnPress(true);
            return;
        }

        int currentTouchIndex = GetCurrentTouchIndex();
        if (moveZoneTouchId == GetCurrentTouchId())
        {
            if (isMove)
            {
                isDrag = true;
            }
            Vector3 touchPosition = GetTouchPos(currentTouchIndex);
            Vector3 diff = touchPosition - startDragMovePos;
            OnMove(diff);

            if (controller)
            {
                controller.Moving(GetTouchPos(currentTouchIndex));
            }
        }
        else
        {
            if (isAttackMove)
            {
                isAttackMove = true;
            }
            Vector3 touchPosition = GetTouchPos(currentTouchIndex);
            Vector3 diff = touchPosition - startDragMovePos;

            // The attack pad and the charge-position callback get the raw screen position. The
            // callback only fires when attackController is assigned.
            if (attackController)
            {
                attackController.Moving(touchPosition);
                if (attackCharageChangePos != null)
                {
                    attackCharageChangePos(touchPosition);
                }
            }
        }
    }

    
    /// <summary>
    /// Keyboard path: it sends a fixed angle instead of an offset and sets isMove, so releasing the
    /// arrows in UpdateKeyTest can stop the move.
    /// </summary>
    void OnMoveAngelForTest(float angle)
    {
        if (!IsEnableInput())
        {
            return;
        }
        isMove = true;
        isDrag = false;
        if (inputAngleDelegate != null)
        {
            inputAngleDelegate(true, angle);
        }
    }

    /// <summary>
    /// A charge starts only when the game has started, a player exists, attacks are not blocked
    /// and, under the tutorial rule, the chapter is 2 or later. The callback then receives the
    /// press position once.
    /// </summary>
    void StartCharge(Vector3 pos)
    {
        LFPlayer player = LFGameManager.GetCurTestPlayer();
        if (!LFGameManager.Instance.isGameStart || player == null || player.statusEffectManager.totalEffectData.noAttackInput) return;
        LFTutorialRule rule = LFGameManager.Instance.Rule as LFTutorialRule;
        if (rule != null)
        {
            if ((int)rule.tutorialChapter < 2)
            {
                return;
            }
        }

        LFPlayer p = LFGameManager.GetCurTestPlayer();
        if (p == null || p.statusEffectManager.totalEffectData.noAttackInput)
        {
            return;
        }

        if (chargeStart)
            return;

        chargeStart = true;
        if (attackChargeStatus != null)
        {
            attackChargeStatus(chargeStart, pos);
        }
    }

    /// <summary>
    /// If the game has not started or attacks are blocked, the charge is dropped and the callback
    /// is told it ended, without firing. Before tutorial chapter 2 the method returns and leaves
    /// chargeStart as it is.
    /// </summary>
    void EndCharge(Vector3 pos)
    {
        LFPlayer player = LFGameManager.GetCurTestPlayer();
        if (!LFGameManager.Instance.isGameStart || player == null || player.statusEffectManager.totalEffectData.noAttackInput)
        {
            chargeStart = false;
            if (attackChargeStatus != null)
            {
                attackChargeStatus(chargeStart, Vector3.zero);
            }
            return;
        }
        LFTutorialRule rule = LFGameManager.Instance.Rule as LFTutorialRule;
        if (rule != null)
        {
            if ((int)rule.tutorialChapter < 2)
            {
                return;
            }
        }

        if (!chargeStart)
        {
            return;
        }

        chargeStart = false;
        if (LFGameManager.Instance.isGameStart)
        {
            OnChargeFire(pos);
        }

        if (attackChargeStatus != null)
        {
            attackChargeStatus(chargeStart, Vector3.zero);
        }
    }

    /// <summary>
    /// Converts the press and release screen points to world points and takes their difference,
    /// which is flipped in inverse view. Atan2(x, z) gives 0° along world +z and 90° along +x, so a
    /// difference of (1, 0, 1) gives 45°. A full charge (percent ≥ 1) fires a charge attack aimed
    /// at the release point's world position. Otherwise a normal attack fires. Either way, the
    /// controller is told the final angle.
    /// </summary>
    protected void OnChargeFire(Vector3 pos)
    {
        LFPlayer player = LFGameManager.GetCurTestPlayer();
        if (player == null)
        {
            return;
        }

        if (player.statusEffectManager.totalEffectData.noAttackInput)
        {
            return;
        }
        Vector3 diff = Camera.main.ScreenToWorldPoint(pos) - Camera.main.ScreenToWorldPoint(startAttackPosition);
        if (LFDataManager.systemInfo.enableInverse && LFGameManager.Instance.isInverseView)
        {
            diff *= -1f;
        }

        float angle = Mathf.Atan2(diff.x, diff.z) * Mathf.Rad2Deg;
        // Measured in screen pixels between the press point and the release point.
        float distance = Vector3.Distance(startAttackPosition, pos);
        if (player.Controller.GetChargePercent() >= 1.0f)
        {

            if (distance < AUTOTARGET_CHECK_LENGTH)
            {
                // A short drag on a full charge keeps the player's facing, turned 180° in inverse
                // view. For example, a facing of 300 becomes 120.
                angle = player.CurrentRotation;
                if (LFGameManager.Instance.isInverseView)
                    angle = (angle + 180) % 360;
            }
            player.OnChargeAttack(angle, Camera.main.ScreenToWorldPoint(pos));
        }
        else
        {
            if (distance < AUTOTARGET_CHECK_LENGTH)
            {
                angle = player.AttackAutoTarget();
                // -10000 means AttackAutoTarget found no target, so the local player's rotation is
                // used instead.
                if (angle == -10000f)
                {
                    angle = LFGameManager.Instance.ActorManager.GetMyPlayer().CurrentRotation;
                }
                player.OnAttack(angle);
            }
            else
            {
                player.OnAttack(angle);
            }
        }
        player.Controller.OnAttacked(angle);
    }

    /// <summary>
    /// Integer halving: with a width of 1081 the split is at 540, so x = 540 already counts as the
    /// attack side. Height is not used.
    /// </summary>
    bool MoveControlZone(Vector3 pos)
    {
        int width = Screen.width; int height = Screen.height;
        int moveWidth = width / 2;

        if (pos.x < moveWidth)
        {
            return true;
        }
        return false;

    }

    /// <summary>
    /// Runs in this order: base update, block check, keyboard, cleanup when no fingers remain,
    /// continuous move offset, then the charge cancel.
    /// </summary>
    protected override void Update()
    {
        base.Update();
        if (blockInput) return;

        UpdateKeyTest();

        // When no finger is left on a touch device, move state is cleared even if no release event
        // arrived. The charge is cleared only once the game has started.
        if (Input.touchSupported && Input.touchCount <= 0)
        {
            if (isDrag || isMove || chargeStart)
            {
                StopMove();
                isDrag = false;
                isMove = false;
                moveZoneTouchIndex = -1;
                moveZoneTouchId = -1;
                if (chargeStart && LFGameManager.Instance.isGameStart)
                {
                    chargeStart = false;
                    if (attackChargeStatus != null)
                        attackChargeStatus(chargeStart, Vector3.zero);
                }
            }
        }
        // Re-sends the offset each frame while the finger is held still. The index is looked up
        // again because Input.touches indices shift when other fingers lift. For example, a move
        // finger at index 1 becomes index 0 when the finger at index 0 lifts.
        if (isDrag && isMove)
        {
            moveZoneTouchIndex = FindMoveTouchIndex();
            Vector3 diff = GetTouchPos(moveZoneTouchIndex) - startDragMovePos;
            OnMove(diff);
        }

        // Cancels an active charge as soon as the player gets noAttackInput, even while the finger
        // is still down.
        if (chargeStart && LFGameManager.Instance.isGameStart)
        {
            LFPlayer player = LFGameManager.GetCurTestPlayer();
            if (player != null && player.statusEffectManager.totalEffectData.noAttackInput)
            {
                chargeStart = false;
                if (attackChargeStatus != null)
                    attackChargeStatus(chargeStart, Vector3.zero);
            }
        }
    }


    /// <summary>
    /// Falls back to the stored index when the move finger id is no longer among the current
    /// touches.
    /// </summary>
    int FindMoveTouchIndex()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).fingerId == moveZoneTouchId)
                return i;
        }
        return moveZoneTouchIndex;
    }

    /// <summary>
    /// Space fires a normal attack and Return fires a charge attack, both at the player's current
    /// rotation. The Return target takes Util.DegreeToVector2 of that rotation scaled to length 2,
    /// puts its y in world x and its x in world z, and adds the player's position.
    /// </summary>
    void UpdateKeyTest()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            LFPlayer player = LFGameManager.GetCurTestPlayer();
            if (player)
            {
                if (!player.statusEffectManager.totalEffectData.noAttackInput)
                {
                    player.Controller.OnAttacked(player.CurrentRotation);
                    player.OnAttack(player.CurrentRotation);
                }
            }
        }
        if (Input.GetKeyDown(KeyCode.Return))
        {
            LFPlayer player = LFGameManager.GetCurTestPlayer();
            if (player)
            {
                if (!player.statusEffectManager.totalEffectData.noAttackInput)
                {
                    player.Controller.OnAttacked(player.CurrentRotation);
                    Vector2 targetPos = Util.DegreeToVector2(player.CurrentRotation).normalized * 2f;
                    player.OnChargeAttack(player.CurrentRotation, new Vector3(targetPos.y, 0, targetPos.x) + player.transform.position);
                }
            }
        }

        // Opposing keys such as Up+Down (1|2 = 3), or any three keys, match no case, so nothing is
        // sent that frame.
        byte curKey = 0;
        if (Input.GetKey(KeyCode.UpArrow))
        {
            curKey |= (byte)KeyNum.Up;
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            curKey |= (byte)KeyNum.Down;
        }
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            curKey |= (byte)KeyNum.Left;
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            curKey |= (byte)KeyNum.Right;
        }

        switch (curKey)
        {
            case (byte)KeyNum.Up: OnMoveAngelForTest(0); break;
            case (byte)KeyNum.Down: OnMoveAngelForTest(180); break;
            case (byte)KeyNum.Left: OnMoveAngelForTest(270); break;
            case (byte)KeyNum.Right: OnMoveAngelForTest(90); break;
            case (byte)(KeyNum.Up | KeyNum.Right): OnMoveAngelForTest(45); break;
            case (byte)(KeyNum.Up | KeyNum.Left): OnMoveAngelForTest(315); break;
            case (byte)(KeyNum.Down | KeyNum.Left): OnMoveAngelForTest(225); break;
            case (byte)(KeyNum.Down | KeyNum.Right): OnMoveAngelForTest(135); break;

            // Stops only on the change from some arrow held to none, not on every idle frame.
            case 0:
                if (lastKeyPress != 0)
                {
                    isMove = false;
                    isDrag = false;
                    moveZoneTouchIndex = -1;
                    StopMove();
                }
                break;
        }
        lastKeyPress = curKey;
    }

    /// <summary>
    /// Does nothing when the state is unchanged. Blocking and unblocking both reset the move state
    /// and close both pads.
    /// </summary>
    public void BlockInput(bool tf)
    {
        if (blockInput == tf) return;
        blockInput = tf;
        isMove = false;
        isDrag = false;
        moveZoneTouchIndex = -1;
        moveZoneTouchId = -1;
        StopMove();
        if (attackController)
        {
            attackController.FinishMove();
        }
    }
}
