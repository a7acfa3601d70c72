/*
 * Shows story-mode episodes as a sliding carousel built from four panel instances: a centre, left
 * and right neighbours, and a spare that slides in from off-screen during a move. Episodes come
 * from master data sorted by episode_order; currentEpisodeNum indexes that sorted list, and
 * openedEpisodeNum is the highest order among the cleared episodes fetched on open. An arrow click
 * tweens every panel one slot over, and the centre tween's completion callback rotates the four
 * references so each name matches its screen position again. While the status is moving, further
 * arrow clicks are ignored and the close button is hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using G;
using System.Linq;
using IO.Swagger.V2.Models;
using DG.Tweening;

public class LFPopupSelectChapterStoryMode : LFPanelBase
{
    enum AnimStatus
    {
        normal,
        moving,
    }

    /// <summary>
    /// Changed through setAnimStatus so that the close button's visibility stays in step with it.
    /// </summary>
    AnimStatus status = AnimStatus.normal;

    UIButton btnArrowLeft = null;
    UIButton btnArrowRight = null;
    UIButton btnClose = null;
    Animator animOpenClose = null;

    /// <summary>
    /// Index 0 holds the lowest episode_order; every SetData call indexes this list with
    /// currentEpisodeNum or its neighbours.
    /// </summary>
    List<LFDBepisode> sortedEpisodeList = new List<LFDBepisode>();

    public GameObject tutorialObj = null;

    public LFItemChapterStoryMode currentEpisodePanel;

    public LFItemChapterStoryMode leftEpisodePanel;

    public LFItemChapterStoryMode rightEpisodePanel;

    public LFItemChapterStoryMode extraEpisodePanel;

    /// <summary>
    /// Zero-based index into sortedEpisodeList; it must stay within 0..maxEpisodeNum-1 for the list
    /// lookups in SetupItems.
    /// </summary>
    int currentEpisodeNum;
    /// <summary>
    /// Highest episode_order among the cleared episodes; it only grows and is not reset between
    /// openings.
    /// </summary>
    int openedEpisodeNum;
    int maxEpisodeNum;

    const string currentEpisodeNumKey = "pp_curEpisode";
    const string opendEpisodeNumKey = "pp_opendEpisode";

    const float animTime = 0.3f;

    /// <summary>
    /// Slot positions relative to the panels' parent; the centre slot is Vector3.zero, and the
    /// outer slots are twice the inner ones, e.g. -2257.98 = 2 × -1128.99.
    /// </summary>
    Vector3 leftPos = new Vector3(-1128.99f, -16.0f, 0.0f);
    Vector3 rightPos = new Vector3(1128.99f, -16.0f, 0.0f);
    Vector3 leftLeftPos = new Vector3(-2257.98f, -16.0f, 0.0f);
    Vector3 rightRightPos = new Vector3(2257.98f, -16.0f, 0.0f);
    /// <summary>
    /// Applied to both side panels in Awake; the tweens move positions only.
    /// </summary>
    Vector3 leftScale = new Vector3(0.7297297f, 0.7297297f, 1f);

    public void OnPressTutorialBtn()
    {
        tutorialObj.SetActive(true);
    }

    public void OnReleaseTutorialBtn()
    {
        tutorialObj.SetActive(false);
    }

    public void Awake()
    {
        animOpenClose = GetComponent<Animator>();

        btnArrowLeft = transform.Find("frame/btn_arrow_left").GetComponent<UIButton>();
        btnArrowLeft.onClick.Add(new EventDelegate(OnClickArrowLeft));

        btnArrowRight = transform.Find("frame/btn_arrow_right").GetComponent<UIButton>();
        btnArrowRight.onClick.Add(new EventDelegate(OnClickArrowRight));

        btnClose = transform.Find("frame/btn_close").GetComponent<UIButton>();
        btnClose.onClick.Add(new EventDelegate(OnClickClose));

        // Sorting by episode_order makes list order, not dictionary order, decide which episode
        // sits next to which.
        sortedEpisodeList = LFMasterData.Instance.episodeData.Values.ToList<LFDBepisode>();
        sortedEpisodeList.Sort((a, b) => a.episode_order.CompareTo(b.episode_order));

        // Falls back to the first episode when no index was saved.
        currentEpisodeNum = PlayerPrefs.GetInt(currentEpisodeNumKey, 0);
        maxEpisodeNum = sortedEpisodeList.Count;

        //아래 3줄은 Instantiate함. 위에 코드에서도 단일 prefab의 프로퍼티를 조정하는 식으로 구현된 것은 아님.
        leftEpisodePanel = Instantiate(currentEpisodePanel, currentEpisodePanel.transform.parent);
        rightEpisodePanel = Instantiate(currentEpisodePanel, currentEpisodePanel.transform.parent);
        extraEpisodePanel = Instantiate(currentEpisodePanel, currentEpisodePanel.transform.parent);

        // Every instance gets the same close delegate because, after rotations, any of them can
        // occupy any slot.
        currentEpisodePanel.closeDelegate = Close;
        leftEpisodePanel.closeDelegate = Close;
        rightEpisodePanel.closeDelegate = Close;
        extraEpisodePanel.closeDelegate = Close;

        // Only the side copies are placed here; the spare is positioned each time a move uses it.
        leftEpisodePanel.transform.localPosition = leftPos;
        leftEpisodePanel.transform.localScale = leftScale;
        rightEpisodePanel.transform.localPosition = rightPos;
        rightEpisodePanel.transform.localScale = leftScale;
    }

    void setAnimStatus(AnimStatus _status)
    {
        status = _status;

        // The close button is hidden for the whole tween and shown again once the rotation
        // completes.
        btnClose.gameObject.SetActive(status != AnimStatus.moving);
    }

    //현재, 왼쪽, 오른쪽 에피소드 배경화면과 제목, 결과 UI 업데이트
    public void SetupItems()
    {
        // Rebuilds every slot from the current index. With 5 episodes and index 4, left shows
        // entry 3, the right panel is hidden and the spare is hidden.
        RefreshArrow();

        leftEpisodePanel.isCenter(false);
        rightEpisodePanel.isCenter(false);
        currentEpisodePanel.isCenter(true);
        extraEpisodePanel.isCenter(false);

        ////왼쪽 에피소드
        if (currentEpisodeNum == 0)   //첫번째 에피소드일 때
        {
            leftEpisodePanel.gameObject.SetActive(false);
        }
        else
        {
            leftEpisodePanel.gameObject.SetActive(true);
            // SetData runs as a coroutine on this component, so each panel's data may finish
            // loading after this method returns.
            StartCoroutine(leftEpisodePanel.SetData(sortedEpisodeList[currentEpisodeNum - 1], openedEpisodeNum));
        }

        //오른쪽 에피소드
        if (currentEpisodeNum == maxEpisodeNum - 1) //마지막 에피소드일 때
        {
            rightEpisodePanel.gameObject.SetActive(false);
        }
        else
        {
            rightEpisodePanel.gameObject.SetActive(true);
            StartCoroutine(rightEpisodePanel.SetData(sortedEpisodeList[currentEpisodeNum + 1], openedEpisodeNum));
        }

        //현재 에피소드
        currentEpisodePanel.gameObject.SetActive(true);
        StartCoroutine(currentEpisodePanel.SetData(sortedEpisodeList[currentEpisodeNum], openedEpisodeNum));

        extraEpisodePanel.gameObject.SetActive(false);
    }

    //에피소드 양쪽 끝에서 왼쪽/오른쪽 버튼을 비활성화
    public void RefreshArrow()
    {
        if (currentEpisodeNum == 0)//첫번째 에피소드일 때
        {
            btnArrowLeft.gameObject.SetActive(false);
        }
        else
        {
            btnArrowLeft.gameObject.SetActive(true);
        }

        if (currentEpisodeNum == maxEpisodeNum - 1)//마지막 에피소드일 때
        {
            btnArrowRight.gameObject.SetActive(false);
        }
        else
        {
            btnArrowRight.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Ignoring clicks during a move keeps the index and the panel rotation in step, one step per
    /// tween.
    /// </summary>
    void OnClickArrowLeft()
    {
        if (status == AnimStatus.moving)
        {
            return;
        }

        DecreaseEpisode();
    }

    void OnClickArrowRight()
    {
        if (status == AnimStatus.moving)
        {
            return;
        }

        IncreaseEpisode();
    }

    //에피소드 왼쪽 화살표 버튼을 클릭했을 때의 동작
    void DecreaseEpisode()
    {
        setAnimStatus(AnimStatus.moving);
        // The index changes at once, but the panel references rotate only when the centre tween
        // completes.
        currentEpisodeNum--;

        // Only the centre tween has a completion callback; all tweens use animTime, so the other
        // panels arrive at the same time.
        Tweener t = currentEpisodePanel.transform.DOLocalMove(rightPos, animTime).OnComplete(() =>
        {
            onDecreaseComplete();
        });

        if (leftEpisodePanel.gameObject.activeSelf)
        {
            leftEpisodePanel.transform.DOLocalMove(Vector3.zero, animTime);
        }

        if (rightEpisodePanel.gameObject.activeSelf)
        {
            rightEpisodePanel.transform.DOLocalMove(rightRightPos, animTime);
        }

        // The spare loads the episode left of the new centre, starts at leftLeftPos and slides
        // into the left slot; moving from index 3 to 2 loads entry 1. At index 0 there is none, so
        // the spare stays hidden.
        if (currentEpisodeNum - 1 >= 0)
        {
            StartCoroutine(extraEpisodePanel.SetData(sortedEpisodeList[currentEpisodeNum - 1], openedEpisodeNum));
            extraEpisodePanel.transform.localPosition = leftLeftPos;
            extraEpisodePanel.gameObject.SetActive(true);
            extraEpisodePanel.transform.DOLocalMove(leftPos, animTime);
        }
        else
        {
            extraEpisodePanel.gameObject.SetActive(false);
        }

        currentEpisodePanel.isCenter(false);
        // The panel now sliding into the centre is marked as the centre before the rotation makes
        // it currentEpisodePanel.
        leftEpisodePanel.isCenter(true);
        rightEpisodePanel.isCenter(false);
        extraEpisodePanel.isCenter(false);
    }

    //에피소드 오른쪽 화살표 버튼을 클릭했을 때의 동작
    void IncreaseEpisode()
    {
        setAnimStatus(AnimStatus.moving);
        currentEpisodeNum++;

        Tweener t = currentEpisodePanel.transform.DOLocalMove(leftPos, animTime).OnComplete(() =>
        {
            onIncreaseComplete();
        });

        if (leftEpisodePanel.gameObject.activeSelf)
        {
            leftEpisodePanel.transform.DOLocalMove(leftLeftPos, animTime);
        }

        if (rightEpisodePanel.gameObject.activeSelf)
        {
            rightEpisodePanel.transform.DOLocalMove(Vector3.zero, animTime);
        }

        // Mirrors DecreaseEpisode: moving from 2 to 3 loads entry 4 into the spare, which slides
        // from rightRightPos to rightPos.
        if (currentEpisodeNum + 1 < maxEpisodeNum)
        {
            StartCoroutine(extraEpisodePanel.SetData(sortedEpisodeList[currentEpisodeNum + 1], openedEpisodeNum));
            extraEpisodePanel.transform.localPosition = rightRightPos;
            extraEpisodePanel.gameObject.SetActive(true);
            extraEpisodePanel.transform.DOLocalMove(rightPos, animTime);
        }
        else
        {
            extraEpisodePanel.gameObject.SetActive(false);
        }

        currentEpisodePanel.isCenter(false);
        leftEpisodePanel.isCenter(false);
        rightEpisodePanel.isCenter(true);
        extraEpisodePanel.isCenter(false);
    }

    //현재 에피소드를 오른쪽으로 이동시킨 후 작업
    public void onIncreaseComplete()
    {
        // After a right step, the old centre is now on the left, the old right in the centre, and
        // the spare on the right; the off-screen old left becomes the next spare.
        var temp = leftEpisodePanel;
        leftEpisodePanel = currentEpisodePanel;
        currentEpisodePanel = rightEpisodePanel;
        rightEpisodePanel = extraEpisodePanel;
        extraEpisodePanel = temp;

        RefreshArrow();

        setAnimStatus(AnimStatus.normal);
    }

    //현재 에피소드를 왼쪽으로 이동시킨 후 작업
    public void onDecreaseComplete()
    {
        // After a left step, the old centre is now on the right, the old left in the centre, and
        // the spare on the left; the off-screen old right becomes the next spare.
        var temp = rightEpisodePanel;
        rightEpisodePanel = currentEpisodePanel;
        currentEpisodePanel = leftEpisodePanel;
        leftEpisodePanel = extraEpisodePanel;
        extraEpisodePanel = temp;

        RefreshArrow();

        setAnimStatus(AnimStatus.normal);
    }

    //닫기버튼 눌렀을 때
    void OnClickClose()
    {
        // Closes this panel and returns to the battle panel.
        LFMainUIScene.instance.closePanel(this);
        LFMainUIScene.OpenPanel<LFPanelBattle>(true);
    }

    public override void onClose()
    {
        base.onClose();

        // During a move, onClose runs the base close but leaves the object active and the animator
        // flag untouched.
        if (status == AnimStatus.moving)
        {
            return;
        }

        gameObject.SetActive(false);
        animOpenClose.SetBool("on", false);
    }

    public override void onOpen()
    {
        base.onOpen();

        Open();
    }

    //열 때의 동작
    public void Open()
    {
        // The clear list is fetched first; activation, the open animation and SetupItems happen
        // only in the callback.
        Singleton<LFUserData>.Instance.GetEpisodeClearList((ResClearEpisodeListV3 _res) =>
        {
            gameObject.SetActive(true);
            animOpenClose.SetBool("on", true);

            for (int i = 0; i < _res.Data.Episode.Count; i++)
            {
                LFDBepisode epi = null;
                // Cleared episode keys missing from master data are skipped.
                if (LFMasterData.Instance.episodeData.TryGetValue(_res.Data.Episode[i], out epi))
                {
                    int order = epi.episode_order;
                    // Keeps the maximum order, e.g. cleared orders 1, 3 and 2 give 3.
                    if (openedEpisodeNum < order)
                    {
                        openedEpisodeNum = order;
                    }
                }
            }

            SetupItems();
        });
    }

    //닫기
    public void Close()
    {
        LFMainUIScene.ClosePanel(this);
    }

    void on_complete_anim()
    {
        Debug.Log("on_complete_anim");
    }
}
