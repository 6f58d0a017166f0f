/*
 * Shows a synthesis category as a carousel of item sprites and, below it, the recipe of whichever
 * item sits in the centre slot. StartShow lays the items out in slots mirrored around the centre
 * and gives each one a position tween and a scale tween. Clicks and the turn buttons only add to
 * or subtract from m_curIndex, a signed count of pending one-slot steps. Update turns each pending
 * step into one moveLeft or moveRight rotation. When every tween of a rotation has finished,
 * showCurItemFormula picks the centred item, and the next Update redraws the recipe panel, the
 * per-element counts and the synthesize button state.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class SyntheSmelterItemsShow
{
    private const int MAX_ITEMS = 5;
    
    /// <summary>
    /// Only stores the parent and an empty list; nothing is built until StartShow.
    /// </summary>
    public SyntheSmelterItemsShow(GameObject parent)
    {
        m_paramsList = new List<ItemShowParam>();
        m_parent = parent;
    }
    
    /// <summary>
    /// Removes only the pulsing mask; the category panel and its children stay until the next
    /// StartShow replaces them.
    /// </summary>
    public void onHide()
    {
        if (m_goMask != null)
        {
            GameObject.Destroy(m_goMask);
        }
    }

    /// <summary>
    /// itemID must be a valid index into the category's items; the Assert below checks only the
    /// upper bound.
    /// </summary>
    public void StartShow(SyntheSmelterCategory category, int itemID)
    {
        // The list is cleared before the null check, so a null category leaves no tweens from the
        // previous category behind.
        m_paramsList.Clear();
        if (m_categoryPanel != null)
        {
            // DestroyImmediate removes the old panel at once rather than at the end of the frame,
            // so its objects are gone before the new panels with the same names are built.
            GameObject.DestroyImmediate(m_categoryPanel);
        }
        if (category == null)
        {
            return;
        }
        m_category = category;
        
        m_categoryPanel = NGUIComponentFactory.createPanel(m_parent, "categoryPanel", m_category.OriginPos, false);
        m_itemsPanel = NGUIComponentFactory.createPanel(m_categoryPanel, "itemPanel", m_category.ItemStartPos, false);
        m_otherPanel = NGUIComponentFactory.createPanel(m_categoryPanel, "otherPanel", Vector3.zero, false);
        m_syntheAtlas = SpriteAtlasManager.instance.getAtlas(102);
        
        List<SyntheSmelterItem> textures = m_category.GetItems();
        // Slot 0 is the centre slot at m_originPos; each item's start position is carried in
        // nextPos from one iteration to the next.
        Vector3 nextPos = m_originPos;
        // Only category 4 gets hover tips on the carousel sprites themselves; the map and tips
        // object are rebuilt for each StartShow.
        if (category.Id == 4)
        {
	        m_goToAnniItemMap = new Dictionary<GameObject, ClientItem_E>();
	        m_anniversarySyntheItemTips = new UISyntheElementTips(m_categoryPanel);
        }
        for (int i = 0; i < textures.Count; i++)
        {
            // Item i starts in slot i, so its size comes from its mirrored distance to the centre
            // (see getScaleFactor).
            float curScaleFactor = getScaleFactor(i, textures.Count);
            GameObject goItem = NGUIComponentFactory.createPanel(m_itemsPanel, textures[i].Name, nextPos, false);
            goItem.transform.localScale = new Vector3(curScaleFactor, curScaleFactor, 1);
            GameObject goSprite = NGUIComponentFactory.createSprite<UISprite>(goItem, textures[i].Name, m_syntheAtlas, textures[i].SpriteName, m_category.OriginScale, Vector3.zero, UIWidget.Pivot.Center, false);
            goSprite.AddComponent<BoxCollider>();
            ButtonBaseBehaviour_mono btb = goSprite.AddComponent<ButtonBaseBehaviour_mono>();
            btb.clickHander = onSpriteClick;
            
            // The tween targets set here are replaced by moveLeft/moveRight before anything plays;
            // the tweens start disabled so nothing moves until a step begins.
            TweenPosition tp = goItem.AddComponent<TweenPosition>();
            tp.from = nextPos;
            nextPos = this.getNextPos(i + 1, textures.Count);
            tp.to = nextPos;
            tp.onFinishedAndDisabled = this.onFinishedTP;
            tp.duration = SPEED;
            tp.enabled = false;
            
            // Slot i+1 for the last item is slot n, which getScaleFactor and getNextPos map back
            // to the centre.
            float nextScaleFactor= getScaleFactor(i+1, textures.Count);
            TweenScale ts = goItem.AddComponent<TweenScale>();
            ts.from = new Vector3(curScaleFactor, curScaleFactor, 1);
            ts.to = new Vector3(nextScaleFactor, nextScaleFactor, 1);
            ts.onFinishedAndDisabled = this.onFinishedTS;
            ts.duration = SPEED;
            ts.enabled = false;

            m_repeatCount = 0;
            m_paramsList.Add(new ItemShowParam(tp, ts, goSprite, i));
            
            //hover over setting.
            if (category.Id == 4)
            {
                // Each sprite is keyed to a ClientItem_E value offset by its list index, so the
                // hover handler can look up which tip to show for the sprite under the cursor.
                m_goToAnniItemMap.Add(goSprite, (ClientItem_E)(801 + i)); 

                btb.hoverOver = delegate(GameObject target)
            	{
	                ClientItem_E clientItem;
		            if (m_goToAnniItemMap.TryGetValue(target, out clientItem))
		            {
		                m_anniversarySyntheItemTips.Show(target, clientItem);
		            }
            	};
            	
                btb.hoverOut = delegate(GameObject target)
            	{
	               m_anniversarySyntheItemTips.Hide(target);
            	};

            }
        }

        this.createTurnPageBtn();

        // Only the upper bound is checked; a negative itemID would fail at the list index below.
        Com.Assert(itemID < textures.Count, "Error itemID overflow.");
        //Anniversary syntheSmelter do not show the mask.
        if (category.Id != 1 && category.Id != 4)
        {
	        m_isShowMask = true;
        }
        else
        {
        	m_isShowMask = false;
        }

        m_isMoving = false;
        // m_curIndex counts pending rotation steps, not a list position: a value of itemID makes
        // Update run itemID moveLeft steps, one per finished rotation.
        this.m_curIndex = itemID;
        this.m_curItem = textures[itemID];

        this.ShowFormula(m_curItem);
        
    }

    public SyntheSmelterItem GetCurSyntheSmelterItem()
    {
        return m_curSyntheSmelterItem;
    }

    /// <summary>
    /// Starts at most one rotation step per frame, and only when the previous one has finished:
    /// positive m_curIndex runs moveLeft, negative runs moveRight, and each call moves the count
    /// one step toward zero.
    /// </summary>
    public void Update()
    {
        if (!m_isMoving)
        {
            if (m_curIndex > 0)
            {
                moveLeft();
            }
            else if (m_curIndex < 0)
            {
            	moveRight();
            }
        }

        // Recipe redraws requested by showCurItemFormula are done here, one per frame, with the
        // item then at the centre.
        if (m_repeatCount > 0)
        {
            --m_repeatCount;
            
            ShowFormula(m_curItem);
        }
    }

    /// <summary>
    /// Converts the clicked item's distance from the centre into pending steps. With an Xoffset of
    /// 100, an item at x = -200 subtracts twice from m_curIndex, so two moveRight steps bring it to
    /// the centre. An item already within SPEED_VALUE of x = 0 adds no steps.
    /// </summary>
    void onSpriteClick(GameObject target)
    {
        if (m_isMoving)
        {
            return;
        }

        // The tweens move the parent panel created in StartShow, not the sprite, so the parent
        // holds the slot position.
        float xpos = target.transform.parent.localPosition.x;
        if (xpos < -SPEED_VALUE)
        {
            while (xpos < -SPEED_VALUE)
            {
                xpos += Mathf.Abs(m_category.Xoffset);
                -- this.m_curIndex;
            }
        }
        else if (xpos > SPEED_VALUE)
        {
            while (xpos > SPEED_VALUE)
            {
                xpos -= Mathf.Abs(m_category.Xoffset);
                ++ this.m_curIndex;
            }
        }
    }

    /// <summary>
    /// The left button adds a pending moveLeft step and the right button adds a pending moveRight
    /// step. Both are ignored while Cornucopia_SyntheSmelter.IsShowSyntheRet() is true.
    /// </summary>
    void createTurnPageBtn()
    {
        UIAtlas atlas = SpriteAtlasManager.instance.getAtlas(100);
        m_turnLeftBtn = NGUIComponentFactory.createButton(m_otherPanel, "leftBtn", atlas, "leftBtn",
                                                          new Vector3(36, 35, 1), new Vector3(-167.1242f, -56.5256f, -10.0f), true);
        m_turnLeftBtn.AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate(GameObject target)
        {
            if (!Cornucopia_SyntheSmelter.IsShowSyntheRet())
            {
        		++ this.m_curIndex;
            }
             
        };

        m_turnRightBtn = NGUIComponentFactory.createButton(m_otherPanel, "rightBtn", atlas, "rightBtn", 
                                                           new Vector3(36, 35, 1), new Vector3(161.613f, -56.5256f, -10.0f), true);
        m_turnRightBtn.AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate(GameObject target)
        {
            if (!Cornucopia_SyntheSmelter.IsShowSyntheRet())
            {
        		-- this.m_curIndex;
            }
        };
    }

    /// <summary>
    /// Copying to into from makes from hold the slot the item now occupies; moveLeft and moveRight
    /// read from as each item's current slot.
    /// </summary>
    void onFinishedTP(UITweener tween)
    {
        TweenPosition tp = (TweenPosition) tween;
        tp.from = tp.to;

        // Both tween callbacks count toward the same finish check, so the step ends only after
        // every position tween and every scale tween has finished.
        ++this.m_finishedTpCount;
        if (IsAllFinished())
        {
            m_isMoving = false;

            this.showCurItemFormula();
        }
    }

    void onFinishedTS(UITweener tween)
    {
        TweenScale ts = (TweenScale) tween;
        ts.from = ts.to;

        ++this.m_finishedTsCount;
        if (IsAllFinished())
        {
            m_isMoving = false;

            this.showCurItemFormula();
        }
    }

    /// <summary>
    /// Both counters are reset to zero by moveLeft/moveRight, so this is true once per step, on the
    /// last callback to arrive.
    /// </summary>
    private bool IsAllFinished()
    {
        if (m_finishedTpCount == m_paramsList.Count && m_finishedTsCount == m_paramsList.Count)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Uses the actual local x of each item panel instead of m_curIndex to find the centred item;
    /// if no item lies within SPEED_VALUE of x = 0, nothing is updated or redrawn.
    /// </summary>
    public void showCurItemFormula()
    {
        //To ensure center position has a item.
        for (int i = 0; i < m_paramsList.Count; ++i)
        {
            float x = m_paramsList[i].m_tp.gameObject.transform.localPosition.x;
            if (Mathf.Abs(x) < SPEED_VALUE)
            {
                List<SyntheSmelterItem> textures = m_category.GetItems();
                // The redraw is deferred to the next Update rather than done here inside the tween
                // callback.
                ++m_repeatCount;
                m_curItem = textures[i];
                break;
            }
        }
    }

    /// <summary>
    /// Redraws the recipe for the current item so that changed element counts and event counts are
    /// shown.
    /// </summary>
    public void UpdateFishNum()
    {
        Debug.Log(m_category.Id + " : " + m_curItem.FormulaId);
        ShowFormula(m_curItem);
    }

    /// <summary>
    /// Finds the button by its scene name each time; if there is no such object or no UIImageButton
    /// on it, the method does nothing. The collider is switched with the sprites so a disabled
    /// button also takes no clicks.
    /// </summary>
    void enableSyntheBtn(bool enable)
    {
        GameObject syntheBtn = GameObject.Find("syntheBtn");
        UIImageButton imgBtn = null;
        if (syntheBtn != null)
        {
            imgBtn = syntheBtn.GetComponent<UIImageButton>();
            if (imgBtn != null)
            {
                if (enable)
                {
                    UnityUtils.SetImageButtonValid(imgBtn, "syntheBtn02", "syntheBtn01", "syntheBtn03");
                }
                else
                {
                    UnityUtils.SetImageButtonInvalid(imgBtn, "syntheBtn03");
                }
                if (syntheBtn.collider != null)
                {
                    syntheBtn.collider.enabled = enable;
                }
            }
        }
    }

    /// <summary>
    /// Rotates every item one slot onward: item i moves to the slot item i+1 occupies, and the last
    /// item moves to item 0's slot. Any mask is removed first, and a new one is created only when
    /// the recipe is redrawn after the step.
    /// </summary>
    void moveLeft()
    {
        if (m_goMask != null)
        {
            GameObject.Destroy(m_goMask);
        }

        m_finishedTpCount = 0;
        m_finishedTsCount = 0;
        --this.m_curIndex;
        m_isMoving = true;
        // Item 0's slot and scale are read before the loop because the last item needs them as its
        // target.
        Vector3 leftToPos = m_paramsList[0].m_tp.from;
        Vector3 leftToScale = m_paramsList[0].m_ts.from;
        for (int i = 0; i < m_paramsList.Count; ++ i)
        {
            if (i != m_paramsList.Count - 1)
            {
                m_paramsList[i].m_tp.to = m_paramsList[i + 1].m_tp.from;
                m_paramsList[i].m_ts.to = m_paramsList[i + 1].m_ts.from;
            }
            else
            {
                m_paramsList[i].m_tp.to = leftToPos;
                m_paramsList[i].m_ts.to = leftToScale;
            }

            // Reset puts each tween back at its from value before Play, so every item starts from
            // the slot it currently occupies.
            m_paramsList[i].m_tp.Reset();
            m_paramsList[i].m_tp.Play(true);

            m_paramsList[i].m_ts.Reset();
            m_paramsList[i].m_ts.Play(true);
        }
    }

    /// <summary>
    /// The reverse of moveLeft: every item i &gt; 0 moves to item i-1's slot, and item 0 moves to
    /// the last item's slot. The loops write only to values and read only from values, so their
    /// order does not change the result.
    /// </summary>
    void moveRight()
    {
        if (m_goMask != null)
        {
            GameObject.Destroy(m_goMask);
        }

        m_finishedTpCount = 0;
        m_finishedTsCount = 0;
        ++this.m_curIndex;
        m_isMoving = true;

        // For five items middleIndex is 2, so items 2 and 1 are handled first, then item 0, then
        // items 4 and 3.
        int middleIndex = m_paramsList.Count / 2;
        for (int i = middleIndex; i > 0; --i)
        {
            m_paramsList[i].m_tp.to = m_paramsList[i - 1].m_tp.from;
            m_paramsList[i].m_ts.to = m_paramsList[i - 1].m_ts.from;
        }

        m_paramsList[0].m_tp.to = m_paramsList[m_paramsList.Count - 1].m_tp.from;
        m_paramsList[0].m_ts.to = m_paramsList[m_paramsList.Count - 1].m_ts.from;

        for (int i = m_paramsList.Count - 1; i > middleIndex; --i) 
        {
            m_paramsList[i].m_tp.to = m_paramsList[i - 1].m_tp.from;
            m_paramsList[i].m_ts.to = m_paramsList[i - 1].m_ts.from;
        }

        for (int i = 0; i < m_paramsList.Count; ++i)
        {
            m_paramsList[i].m_tp.Reset();
            m_paramsList[i].m_tp.Play(true);

            m_paramsList[i].m_ts.Reset();
            m_paramsList[i].m_ts.Play(true);
        }
    }

    /// <summary>
    /// Scale shrinks with a slot's distance from the centre, counted the short way round. With five
    /// items and a ScaleFactor of 0.1, slots 0 to 4 get 1, 0.9, 0.8, 0.8 and 0.9, and slot 5 gets 1
    /// again, the centre size.
    /// </summary>
    float getScaleFactor(int curIndex, int maxIndex)
    {
        if (curIndex > maxIndex / 2)
        {
            curIndex = maxIndex - curIndex;
        }
        return 1 - m_category.ScaleFactor * curIndex;
    }

    /// <summary>
    /// Slots up to maxIndex/2 go one way from the centre in x, and the others are mirrored the
    /// other way in x; y and z grow with the distance on both sides, so items further out sit
    /// further back. With five items and an Xoffset of 100, slots 1 to 5 get x = 100, 200, -200,
    /// -100 and 0.
    /// </summary>
    Vector3 getNextPos(int nextIndex, int maxIndex)
    {
        Vector3 pos = Vector3.zero;
        float Xoffset = this.m_category.Xoffset;
        float Yoffset = this.m_category.Yoffset;

        // Only indexes up to maxIndex are expected; a larger one logs an error and returns the
        // zero vector.
        if (nextIndex > maxIndex)
        {
            Debug.LogError("Get Next Pos Error.");
            return pos;
        }

        if (nextIndex <= maxIndex / 2)
        {
            pos.x = m_originPos.x + nextIndex * Xoffset;
            pos.y = m_originPos.y + nextIndex * Yoffset;
            pos.z = m_originPos.z + nextIndex * 3;
        }
        else
        {
            pos.x = m_originPos.x - (maxIndex - nextIndex) * Xoffset;
            pos.y = m_originPos.y + (maxIndex - nextIndex) * Yoffset;
            pos.z = m_originPos.z + (maxIndex - nextIndex) * 3;
        }
        return pos;
    }

    /// <summary>
    /// Rebuilds the whole recipe panel for item: one icon per element with a have/need count, and
    /// hover tips. It also stores item as the value returned by GetCurSyntheSmelterItem and
    /// reapplies the button rules.
    /// </summary>
    void ShowFormula(SyntheSmelterItem item)
    {
        // The button is enabled first (unless a synthesis request is waiting for its result), then
        // disabled again below only if a per-formula event rule fails.
        enableSyntheBtn(!Cornucopia_SyntheSmelter.IsWaitSyntheRet());
        m_curSyntheSmelterItem = item;

        if (m_curItemPanel != null)
        {
            GameObject.Destroy(m_curItemPanel);
        }

        m_curItemPanel = NGUIComponentFactory.createPanel(m_otherPanel, "curItemPanel", new Vector3(0, 0, 0), false);
        // A new tips object is made for each redraw; tips of the previous panel are destroyed with
        // it.
        m_syntheEleTips = new UISyntheElementTips(m_curItemPanel); 

    	// Rebuilt on every redraw because the icon objects it is keyed by are new each time.
    	m_goToItemTypeMap = new Dictionary<GameObject, ClientItem_E>();
        List<SyntheSmelterElement> elements = item.GetElements();
        for (int i = 0; i < elements.Count; ++ i)
        {
            // Element slots are spaced 71.6 units apart from left to right.
            GameObject panel = NGUIComponentFactory.createPanel(m_curItemPanel, "panel" + i, 
                                                                new Vector3(-140.7279f + i * 71.6f, -112.8956f, -3f), false);

            NGUIComponentFactory.createSprite<UISprite>(panel, "syntheElementBg", m_syntheAtlas, "syntheMask", 
                                                        new Vector3(48, 48, 1), new Vector3(0.542038f, -1.178406f, 0f), UIWidget.Pivot.Center, false); 

            // The plus sign goes after every element except the last.
            if (i < elements.Count - 1)
            {
                NGUIComponentFactory.createSprite<UISprite>(panel, "addIcon", m_syntheAtlas, "addIcon", 
                                                        new Vector3(16, 15, 1), new Vector3(36.54219f, -1.178406f, 0f), UIWidget.Pivot.Center, false); 
            }

            string iconName = ClientItemsManager.GetClientItemIconName(elements[i].Id);
            GameObject ItemIconSpr = NGUIComponentFactory.createSprite<UISprite>(panel, "element", m_syntheAtlas, iconName, 
                                                                    new Vector3(41, 41, 1), new Vector3(-0.3459778f, -1.383949f, 0f), UIWidget.Pivot.Center, false);
            
            //Hover over setting.
            m_goToItemTypeMap.Add(ItemIconSpr, (ClientItem_E)elements[i].Id);
            
            // The trigger collider lets the icon receive hover events for the tips.
            ItemIconSpr.AddComponent<BoxCollider>().isTrigger = true;
            ButtonBaseBehaviour_mono btb = ItemIconSpr.AddComponent<ButtonBaseBehaviour_mono>();
            btb.hoverOver =delegate(GameObject target)
            {
                ClientItem_E clientItem;
                if (m_goToItemTypeMap.TryGetValue(target, out clientItem))
                {
                    m_syntheEleTips.Show(target, clientItem);
                }
            };

            btb.hoverOut = delegate(GameObject target)
            {
               m_syntheEleTips.Hide(target);
            };


            // The count is drawn in one colour when the player owns at least the required amount
            // and in the other colour otherwise.
            UInt32 numColor = this.getNumByElementId((ClientItem_E)elements[i].Id) >= elements[i].Count ? 0xff00aa00 : 0xffffff00;
            UILabel numLabel = NGUIComponentFactory.createLabel(panel, "num", GlobalFont.font, new Vector3(0, -35f, 0), 
                                                 0, UIWidget.Pivot.Center, 16, numColor, 
                                                 UILabel.Effect.None, 4282927176u, true).GetComponent<UILabel>();

            numLabel.text = this.getNumByElementId((ClientItem_E)elements[i].Id).ToString() + "/" + elements[i].Count.ToString();
        }

        // The event rules below apply only when the local player and its element data exist;
        // otherwise only the element icons are shown.
        PlayerInfo player = GameStatics.instance.getLocalPlayer();
        
        string stringTemp = I18NReposite.instance.getResString(89u);
        if (player != null && player.CurSyntheElementsData != null)
        {
            // Formulas 804, 805 and 806 each add a heading and a count from the player's element
            // data. The button is disabled when that count is zero or less, or when today falls
            // outside the formula's date window.
            if (item.FormulaId == 804)
            {
                UILabel timeUp = NGUIComponentFactory.createLabel(m_curItemPanel, "timeUp", GlobalFont.font, new Vector3(0, 96.59994f, -2f), 
                                                                  0, UIWidget.Pivot.Center, 22, 0xffffffff, 
                                                                    UILabel.Effect.None, 4282927176u, true).GetComponent<UILabel>();
                
                timeUp.text = I18NReposite.instance.getResString(86u);
                
                UILabel numLabel = NGUIComponentFactory.createLabel(m_curItemPanel, "batFish", GlobalFont.font, new Vector3(0, -57.84003f, -2f), 
                                                 0, UIWidget.Pivot.Center, 22, 0xffffffff, 
                                                 UILabel.Effect.None, 4282927176u, true).GetComponent<UILabel>();
                
                numLabel.text = string.Format("{0}{1}", stringTemp, player.CurSyntheElementsData.sharkNum);

                if (player.CurSyntheElementsData.sharkNum <= 0 || isTimeUp("20140428", "20140511"))
                {
                    enableSyntheBtn(false);
                }
            }
            else if (item.FormulaId == 805)
            {
                UILabel timeUp = NGUIComponentFactory.createLabel(m_curItemPanel, "timeUp", GlobalFont.font, new Vector3(0, 96.59994f, -2f), 
                                                                  0, UIWidget.Pivot.Center, 22, 0xffffffff, 
                                                                    UILabel.Effect.None, 4282927176u, true).GetComponent<UILabel>();
                
                timeUp.text = I18NReposite.instance.getResString(87u);

                UILabel numLabel = NGUIComponentFactory.createLabel(m_curItemPanel, "sharkLab",  GlobalFont.font, new Vector3(0, -57.84003f, -2f), 
                                                     0, UIWidget.Pivot.Center, 22, 0xffffffff, 
                                                     UILabel.Effect.None, 4282927176u, true).GetComponent<UILabel>();

                numLabel.text = string.Format("{0}{1}", stringTemp, player.CurSyntheElementsData.lanternFishNum);

                if (player.CurSyntheElementsData.lanternFishNum <= 0 || isTimeUp("20140508", "20140521"))
                {
                    enableSyntheBtn(false);
                }
            }
            else if (item.FormulaId == 806)
            {
                UILabel timeUp = NGUIComponentFactory.createLabel(m_curItemPanel, "timeUp", GlobalFont.font, new Vector3(0, 96.59994f, -2f), 
                                                                  0, UIWidget.Pivot.Center, 22, 0xffffffff, 
                                                                    UILabel.Effect.None, 4282927176u, true).GetComponent<UILabel>();
                
                timeUp.text = I18NReposite.instance.getResString(88u);

                UILabel numLabel = NGUIComponentFactory.createLabel(m_curItemPanel, "laternFishLab",  GlobalFont.font, new Vector3(0, -57.84003f, -2f), 
                                                 0, UIWidget.Pivot.Center, 22, 0xffffffff, 
                                                 UILabel.Effect.None, 4282927176u, true).GetComponent<UILabel>();

                numLabel.text = string.Format("{0}{1}", stringTemp, player.CurSyntheElementsData.batFishNum);

                if (player.CurSyntheElementsData.batFishNum <= 0 || isTimeUp("20140522", "20140604"))
                {
                    enableSyntheBtn(false);
                }
            }
        }

        // The mask is recreated after every redraw, because a move step destroys it.
        if (this.m_isShowMask)
        {
            this.createCardMask();
        }
    }

    /// <summary>
    /// Places a mask sprite in the centre slot, just in front of the centred item's depth (-16
    /// against -15), and starts its alpha tween.
    /// </summary>
    void createCardMask()
    {
        if (m_goMask != null)
        {
            GameObject.Destroy(m_goMask);
        }

        m_goMask = NGUIComponentFactory.createSprite<UISprite>(m_itemsPanel, "cardMask", m_syntheAtlas, "cardMask", 
                                                               new Vector3(130, 79, 1),
                                                               new Vector3(0, 0, -16), UIWidget.Pivot.Center, false);

        TweenAlpha ta = m_goMask.AddComponent<TweenAlpha>();
        ta.from = 0;
        ta.to = 1f;
        ta.onFinishedAndDisabled = this.onFinishedTa;

    }

    /// <summary>
    /// Swaps the alpha endpoints and replays, so the mask fades in and out without stopping until
    /// it is destroyed.
    /// </summary>
    void onFinishedTa(UITweener tween)
    {
        TweenAlpha ta = (TweenAlpha) tween;
        float temp = ta.from;
        ta.from = ta.to;
        ta.to = temp;
        tween.Reset();
        tween.Play(true);
    }
    
    /// <summary>
    /// Returns the player's stock of the given element type, and 0 when there is no local player,
    /// no element data or no matching case.
    /// </summary>
    int getNumByElementId(ClientItem_E id)
    {
        PlayerInfo player = GameStatics.instance.getLocalPlayer();
        if (player == null || player.CurSyntheElementsData == null)
        {
            return 0;
        }
    	switch(id)
    	{
		case ClientItem_E.GreenStone:
			return player.CurSyntheElementsData.GreenStoneNum;
		case ClientItem_E.YellowStone:
			return player.CurSyntheElementsData.YellowStoneNum;
		case ClientItem_E.RedStone:
			return player.CurSyntheElementsData.RedStoneNum;
		case ClientItem_E.CardChip10:
			return player.CurSyntheElementsData.CardChip10;
		case ClientItem_E.CardChip50:
			return player.CurSyntheElementsData.CardChip50;
		case ClientItem_E.CardChip100:
			return player.CurSyntheElementsData.CardChip100;
    	}

    	return 0;
    }

    /// <summary>
    /// Returns false only while today lies inside the inclusive window between the two dates. Both
    /// arguments are year, month and day digits; today is built in the same form from the local
    /// clock, so integer order matches date order. Any parse failure counts as outside the window.
    /// </summary>
    bool isTimeUp(string startTime, string endTime)
    {
        DateTime now = DateTime.Now;
        string year = now.Year.ToString();
        // Month and day are padded to two digits; without the padding, month 3 would make a
        // shorter number that compares out of order.
        string month = now.Month >= 10 ? now.Month.ToString() : string.Format("0{0}", now.Month);
        string day = now.Day >= 10 ? now.Day.ToString() : string.Format("0{0}", now.Day);

        string today = string.Format("{0}{1}{2}", year, month, day);
        int todayInt = 0;
        int startTimeInt = 0;
        int endTimeInt = 0;
        if (!int.TryParse(today, out todayInt))
        {
            return true;
        }
        if (!int.TryParse(startTime, out startTimeInt))
        {
            return true;
        }
        if (!int.TryParse(endTime, out endTimeInt))
        {
            return true;
        }

        if (todayInt >= startTimeInt && todayInt <= endTimeInt)
        {
            return false;
        }

        return true;
    }
    
    /// <summary>
    /// Holds the two tweens and the sprite made for one carousel item, with its index in the
    /// category's item list; the list position matches that index.
    /// </summary>
    class ItemShowParam
    {
        public TweenPosition m_tp;
        public TweenScale m_ts;
        public GameObject m_spr;
        public int m_ArrayId;

        public ItemShowParam(TweenPosition tp, TweenScale ts, GameObject spr, int id)
        {
            m_tp = tp;
            m_ts = ts;
            m_spr = spr;
            m_ArrayId = id;
        }
    }
    
    
    
    private UIAtlas m_syntheAtlas;
    private GameObject m_categoryPanel;
    private GameObject m_parent;

    private GameObject m_turnLeftBtn;
    private GameObject m_turnRightBtn;
    private GameObject m_itemsPanel;
    private GameObject m_otherPanel;
    private GameObject m_curItemPanel;
    private GameObject m_goMask;
    /// <summary>
    /// The centre slot; every other slot position is an offset from it.
    /// </summary>
    private Vector3 m_originPos = new Vector3(0, 0, -15);

    /// <summary>
    /// True from the start of a rotation step until every tween of that step has finished; clicks
    /// and Update wait on it.
    /// </summary>
    private bool m_isMoving;
    private bool m_isShowMask;
    /// <summary>
    /// Signed number of pending rotation steps: positive runs moveLeft, negative runs moveRight.
    /// </summary>
    private int m_curIndex;
    private int m_finishedTpCount;
    private int m_finishedTsCount;
    /// <summary>
    /// Number of recipe redraws still to be done by Update.
    /// </summary>
    private int m_repeatCount;

    private SyntheSmelterCategory m_category;

    /// <summary>
    /// The centred item as last found after a move.
    /// </summary>
    private SyntheSmelterItem m_curItem;
    /// <summary>
    /// The item whose recipe was last drawn.
    /// </summary>
    private SyntheSmelterItem m_curSyntheSmelterItem;
    private UISyntheElementTips m_syntheEleTips;
    private UISyntheElementTips m_anniversarySyntheItemTips;
    
    //store the image Gameobject and the ItemClient_E for Hoverover event.
    Dictionary<GameObject, ClientItem_E> m_goToAnniItemMap; 
    //store the element icon Gameobject and the ItemClient_E for Hoverover event of cur item.
    Dictionary<GameObject, ClientItem_E> m_goToItemTypeMap;

    List<ItemShowParam> m_paramsList;
    /// <summary>
    /// Duration of each move and scale tween, in seconds.
    /// </summary>
    private const float SPEED = 0.5f;
    /// <summary>
    /// Tolerance for treating an x position as the centre.
    /// </summary>
    private const float SPEED_VALUE = 0.001f;
    
}
