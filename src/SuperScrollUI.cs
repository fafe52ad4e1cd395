/*
 * Runs a paged horizontal shop list of bows or outfits (chosen by isOutfit), six items per page,
 * and a paid random unlock among the locked items on the current page. Pointer callbacks and
 * Update tell taps from drags: a tap opens an item or its info, and a drag snaps the content to a
 * page in AutoScroll. SetValueContentScroll rebuilds the locked list and price button for the page
 * in curContent. PressedUnlockBowBtn starts the spin, Update steps the highlight, and
 * EndRandomBowCompleteBlackList unlocks the item the spin stopped on. A disabled scroll marks a
 * spin in progress.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SuperScrollUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// Pointer x at the first scroll change after a press; AutoScroll compares the release x with
    /// it to get the drag direction.
    /// </summary>
    [SerializeField] private float startPosXScroll;
    /// <summary>
    /// Width of one page in content units; the page index is the content offset divided by this.
    /// </summary>
    [SerializeField] private int sizeX;
    [SerializeField] private Vector2 sizeBox;
    private Vector3 mousePos;
    private bool isClick;
    [SerializeField] private GameObject infoObj;
    private bool isInfoObjActive;
    [SerializeField] private bool isOutfit;
    private bool isClickBtn;
    [SerializeField] private RectTransform contentScroll;
    [SerializeField] private Color notContent;
    [SerializeField] private Color isContent;
    /// <summary>
    /// Current page index, used to index valueAccessory and scrollHorizontal and to pick the ID
    /// range of the page.
    /// </summary>
    private int curContent;
    [SerializeField] private Image[] scrollHorizontal;
    /// <summary>
    /// Locked items of the current page, rebuilt by SetValueContentScroll; the spin cycles over
    /// these by index modulo their count.
    /// </summary>
    [SerializeField] private List<GameObject> listAccessoryLockeds = new List<GameObject>();
    private RectTransform curUiClicked;
    private RectTransform curUIOfInfo;
    public ScrollRect scroll;
    /// <summary>
    /// Unlock price per page; a price of 0 hides the unlock button.
    /// </summary>
    [SerializeField] public int[] valueAccessory;
    [SerializeField] private GameObject unlock;
    [SerializeField] private Text valueUnlock;
    public GameObject randomSpin;
    private float curTime;
    private bool isRandomAccessory;
    /// <summary>
    /// Spin target step: the highlight advances until curAccessory passes this, and item
    /// rdAccessory % count is unlocked.
    /// </summary>
    private int rdAccessory;
    private int curAccessory;

    #region CallFunction
    private void OnEnable()
    {
        isClick = false;
        isClickBtn = false;
        curTime = 0f;
        // Scrolling is still off when the panel closed after paying and before the unlock was
        // shown, so the spin goes on to the item it was drawn for.
        if (!scroll.enabled)
        {
            isRandomAccessory = true;
            return;
        }
        rdAccessory = 0;
        curAccessory = 0;
    }

    private void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            // A release within 20 pixels of the press counts as a tap; anything farther is a drag
            // and only clears the info state.
            if (Vector3.Distance(mousePos, Input.mousePosition) < 20f)
            {
                if (isClickBtn)
                {
                    if (isInfoObjActive)
                    {
                        if (isOutfit)
                        {
                            UIManager.instance.PressedInfoBtnOutfitPanel();
                        }
                        else
                        {
                            UIManager.instance.PressedInfoBtnBowStorePanel();
                        }
                        isInfoObjActive = false;
                    }
                    else
                    {
                        // Remembers which item was opened so a later press on the Info button can
                        // scale it too.
                        curUIOfInfo = curUiClicked;
                        if (isOutfit)
                        {
                            UIManager.instance.PressedOutfitBtnOutfitPanel(curUiClicked.GetComponent<AccessoryUI>());
                        }
                        else
                        {
                            UIManager.instance.PressedBowBtnBowStorePanel(curUiClicked.GetComponent<BowUI>());
                        }
                    }
                }
            }
            else
            {
                isInfoObjActive = false;
            }
            // isClick is only true if the scroll moved since the press, so plain taps never
            // trigger a snap.
            if (isClick)
            {
                AutoScroll(Input.mousePosition.x);
            }
        }
        // Checked after the release branch, so a new press clears isClick for the next drag.
        if (Input.GetMouseButtonDown(0))
        {
            isClick = false;
        }
        if (isRandomAccessory)
        {
            // One step every 0.1 s: with 4 locked items and rdAccessory 10, steps 0 to 10 are
            // shown and the last lands on index 10 % 4 = 2.
            if (curAccessory <= rdAccessory)
            {
                curTime += Time.deltaTime;
                if (curTime > 0.1f)
                {
                    randomSpin.transform.position = listAccessoryLockeds[curAccessory % listAccessoryLockeds.Count].transform.position;
                    randomSpin.SetActive(true);

                    curTime = 0f;
                    curAccessory++;
                    SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.spin);
                }
            }
            else
            {
                // The coroutine clears isRandomAccessory before its first yield, so this branch
                // starts it only once.
                StartCoroutine(EndRandomBowCompleteBlackList());
            }
        }
    }

    public IEnumerator EndRandomBowCompleteBlackList()
    {
        isRandomAccessory = false;
        curAccessory = 0;
        yield return new WaitForSeconds(0.25f);
        // Flashes the highlight (about 1.2 s of blinking) before the 1.5 s wait ends and the item
        // is unlocked.
        randomSpin.GetComponent<TweenUI>().OnStartTweenColor();
        yield return new WaitForSeconds(1.5f);
        randomSpin.SetActive(false);
        if (!isOutfit)
        {
            UIManager.instance.GetBowUnlockBowStorePanel(listAccessoryLockeds[rdAccessory % listAccessoryLockeds.Count].GetComponent<BowUI>());
            listAccessoryLockeds[rdAccessory % listAccessoryLockeds.Count].GetComponent<BowUI>().SetInfoBow();
        }
        else
        {
            UIManager.instance.GetOutfitUnlockOutfitPanel(listAccessoryLockeds[rdAccessory % listAccessoryLockeds.Count].GetComponent<AccessoryUI>());
            listAccessoryLockeds[rdAccessory % listAccessoryLockeds.Count].GetComponent<AccessoryUI>().SetLevelOutfit();
        }
        // Runs after isRandomAccessory was cleared, so the page list is rebuilt without the item
        // just unlocked.
        SetValueContentScroll();
        if (!isOutfit)
        {
            for (int i = 0; i < listAccessoryLockeds.Count; i++)
            {
                listAccessoryLockeds[i].GetComponent<BowUI>().SetColorBow();
            }
        }
        // Re-enabling scroll marks the spin as finished; OnEnable relies on this flag.
        scroll.enabled = true;
    }

    /// <summary>
    /// Does nothing unless gold covers the current page's price; the coins are taken before the
    /// spin starts.
    /// </summary>
    public void PressedUnlockBowBtn()
    {
        if (GameController.instance.gold >= valueAccessory[curContent])
        {
            infoObj.SetActive(false);

            StartCoroutine(UIManager.instance.EffectCoinMoneyPanel(-valueAccessory[curContent], false));
            if (listAccessoryLockeds.Count > 1)
            {
                // Random.Range on ints excludes the maximum, so with 3 items the target is 6, 7 or
                // 8, giving two to three full cycles before stopping.
                rdAccessory = UnityEngine.Random.Range(listAccessoryLockeds.Count * 2, listAccessoryLockeds.Count * 3);
            }
            else
            {
                rdAccessory = 0;
            }

            // Locks dragging during the spin and doubles as the spin-in-progress marker.
            scroll.enabled = false;
            unlock.SetActive(false);
            if (!isOutfit)
            {
                for (int i = 0; i < listAccessoryLockeds.Count; i++)
                {
                    listAccessoryLockeds[i].GetComponent<BowUI>().SetColorBeforeRandom();
                }
            }

            // Stops any flash still running on the highlight from a previous unlock so it starts
            // fully white.
            DOTween.Kill(randomSpin.GetComponent<Image>());
            randomSpin.GetComponent<Image>().color = Color.white;

            StartCoroutine(UnlockBow());
        }
    }

    /// <summary>
    /// Delays the start of the stepping in Update by 0.3 s after payment.
    /// </summary>
    public IEnumerator UnlockBow()
    {
        yield return new WaitForSeconds(0.3f);
        isRandomAccessory = true;
    }

    /// <summary>
    /// Snaps the content to a whole page after a drag and recolours the page indicators.
    /// </summary>
    public void AutoScroll(float posMouseUpX)
    {
        if (contentScroll.anchoredPosition.x >= sizeX * 5 || contentScroll.anchoredPosition.x <= 0)
        {
            // Example with sizeX 800 and content at -900: x is 100 into the page and curContent is
            // 1.
            int x = (int)Mathf.Abs(contentScroll.anchoredPosition.x) % sizeX;

            curContent = (int)Mathf.Abs(contentScroll.anchoredPosition.x) / sizeX;
            // Release left of the start means a drag toward later pages; moving at least 1/8 of a
            // page advances, unless on the last page, where nothing is snapped or recoloured.
            if (posMouseUpX - startPosXScroll < 0)
            {
                if (x >= sizeX * 0.125f)
                {
                    if (curContent < scrollHorizontal.Length - 1)
                    {
                        curContent++;
                        // Tween time is 0.5 s per half page of distance: with sizeX 800 and x 100,
                        // the 700-unit move takes 0.875 s.
                        contentScroll.DOAnchorPos(new Vector2(-curContent * sizeX, contentScroll.anchoredPosition.y), 0.5f * (Mathf.Abs(sizeX - x) / (sizeX / 2f))).SetEase(Ease.Linear);

                        SetValueContentScroll();
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    contentScroll.DOAnchorPos(new Vector2(-curContent * sizeX, contentScroll.anchoredPosition.y), 0.5f * (x / (sizeX / 2f))).SetEase(Ease.Linear);
                }
            }
            else
            {
                // Dragging back, the content sits past page curContent, so being within 1/8 of the
                // next page snaps forward to it and otherwise back to curContent.
                if (x >= sizeX * 0.875f)
                {
                    curContent++;
                    contentScroll.DOAnchorPos(new Vector2(-curContent * sizeX, contentScroll.anchoredPosition.y), 0.5f * (Mathf.Abs(sizeX - x) / (sizeX / 2f))).SetEase(Ease.Linear);
                }
                else
                {
                    contentScroll.DOAnchorPos(new Vector2(-curContent * sizeX, contentScroll.anchoredPosition.y), 0.5f * (x / (sizeX / 2f))).SetEase(Ease.Linear);
                    SetValueContentScroll();
                }
            }
            // Highlights only the indicator of the page just chosen.
            for (int i = 0; i < scrollHorizontal.Length; i++)
            {
                if (i == curContent)
                {
                    scrollHorizontal[i].color = isContent;
                }
                else
                {
                    scrollHorizontal[i].color = notContent;
                }
            }
        }
    }

    /// <summary>
    /// Skipped during a spin so the list being spun keeps its order and count.
    /// </summary>
    public void SetValueContentScroll()
    {
        if (!isRandomAccessory)
        {
            if (!isOutfit)
            {
                listAccessoryLockeds.Clear();
                int count = 0;
                for (int i = 0; i < UIManager.instance.bowUI.Count; i++)
                {
                    // Bow pages hold IDs from page*6 up to page*6+5; the break relies on bowUI
                    // being sorted by ascending ID.
                    if (UIManager.instance.bowUI[i].ID >= curContent * 6)
                    {
                        if (UIManager.instance.bowUI[i].ID >= (curContent + 1) * 6)
                        {
                            break;
                        }
                        listAccessoryLockeds.Add(UIManager.instance.bowUI[i].gameObject);
                        count++;
                    }
                }
                if (count > 0)
                {
                    unlock.SetActive(true);
                    valueUnlock.text = "" + valueAccessory[curContent];
                }
                else
                {
                    unlock.SetActive(false);
                }
            }
            else
            {
                listAccessoryLockeds.Clear();
                int count = 0;
                for (int i = 0; i < UIManager.instance.outfitLockeds.Count; i++)
                {
                    // Outfit pages are offset by one: page 1 holds IDs 7 to 12, and the break
                    // again relies on ascending IDs.
                    if (UIManager.instance.outfitLockeds[i].ID > curContent * 6)
                    {
                        if (UIManager.instance.outfitLockeds[i].ID > (curContent + 1) * 6)
                        {
                            break;
                        }
                        listAccessoryLockeds.Add(UIManager.instance.outfitLockeds[i].gameObject);
                        count++;
                    }
                }
                if (count > 0)
                {
                    unlock.SetActive(true);
                    valueUnlock.text = "" + valueAccessory[curContent];
                }
                else
                {
                    unlock.SetActive(false);
                }
            }
            SetUnlockBtn();
        }
    }

    public void SetUnlockBtn()
    {
        // Hides the button on free pages; it is made visible again only by SetValueContentScroll.
        if (valueAccessory[curContent] == 0)
        {
            unlock.gameObject.SetActive(false);
        }
        else
        {
            if (GameController.instance.gold < valueAccessory[curContent])
            {
                // Too little gold: the button is faded, stops receiving raycasts so it cannot be
                // pressed, and its animation is stopped.
                unlock.transform.localScale = new Vector3(1f, 0.8f, 1f);
                unlock.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.15f);
                unlock.GetComponent<Image>().raycastTarget = false;
                unlock.GetComponent<Animator>().enabled = false;
            }
            else
            {
                unlock.transform.localScale = new Vector3(1f, 0.8f, 1f);
                unlock.GetComponent<Image>().color = Color.white;
                unlock.GetComponent<Image>().raycastTarget = true;
                unlock.GetComponent<Animator>().enabled = true;
                // Restarts the button animation from its first frame each time it becomes
                // affordable.
                unlock.GetComponent<Animator>().Play(0, 0, 0f);
            }
        }
    }

    /// <summary>
    /// Records the drag start x only on the first change after a press; later changes keep the flag
    /// set until the next release.
    /// </summary>
    public void OnValueScrollChanged()
    {
        if (!isClick)
        {
            SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.scroll);
            startPosXScroll = Input.mousePosition.x;
        }
        isClick = true;
    }

    /// <summary>
    /// Stores the press position for the tap test in Update and sets isClickBtn by the tag of the
    /// object hit.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        mousePos = eventData.position;
        if (eventData.pointerCurrentRaycast.gameObject != null)
        {
            var hit = eventData.pointerCurrentRaycast.gameObject;
            if (hit.CompareTag("HetTenDep"))
            {
                isClickBtn = true;
                // The tagged object is a child of the item, so the parent is the item scaled down
                // as press feedback.
                curUiClicked = hit.transform.parent.GetComponent<RectTransform>();
                curUiClicked.localScale = new Vector3(0.9f, 0.9f, 1f);

                SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.clickButtonInfoScroll);
            }
            else if (hit.CompareTag("Info"))
            {
                isClickBtn = true;
                hit.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
                // Needs an item opened earlier by a tap, since curUIOfInfo is only set in Update.
                curUIOfInfo.localScale = new Vector3(0.9f, 0.9f, 1f);
                isInfoObjActive = true;

                SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.scroll);
            }
            else
            {
                isClickBtn = false;
            }
        }
    }

    /// <summary>
    /// Restores the scale of the pressed item and, after an Info press, of infoObj and the opened
    /// item.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        if (curUiClicked != null)
        {
            curUiClicked.localScale = Vector3.one;
        }
        if (isInfoObjActive)
        {
            infoObj.transform.localScale = Vector3.one;
            curUIOfInfo.localScale = Vector3.one;
        }
    }
    #endregion
}
