/*
 * Draws the second page of the flower-collection window. It shows a two-page spread of twelve
 * album flowers, each with a count label and a hover panel, plus arrow buttons and page-number
 * labels. Awake builds everything once through createAchievementDetail. createCurFlower reads the
 * album from ColloctFlowerData.instance, destroys any flowers already drawn and draws the slice
 * for the current page. A flip starts a page-turn animation and redraws only when that animation
 * reports it has finished. appear resets to the first page and redraws, applyChange recolours what
 * is shown, and shieldAllFlower removes the flowers and any running animations.
 */
using UnityEngine;
using System.Collections.Generic;

//画第二页的功能

public class ColloctFlowerAchievement_mono: MonoBehaviour {
	/// <summary>
	/// Taken from ColloctFlower_mono.instance in Awake, so that instance must already exist when
	/// this component wakes.
	/// </summary>
	private UIAtlas m_colloctFlowerAtlas; 
	/// <summary>
	/// Set once by createAchievementDetail; flipOver ignores button clicks while it is still false.
	/// </summary>
	private bool m_loadOver;

	/// <summary>
	/// Starts as an empty dictionary and is later pointed at ColloctFlowerData's album dictionary;
	/// every loop indexes it as m_flowerDic[i] for i from 0 to Count-1, which needs those exact
	/// keys.
	/// </summary>
	private Dictionary<int, FlowerAchData> m_flowerDic;
	private Pagination m_pagination; //心中的翻页结构
	private Pagination m_pagination_1;//最底下的翻页结构

	private UILabel m_leftPage;
	private UILabel m_rightPage;
	/// <summary>
	/// Holds each page-turn animation flipOver starts; the finish callbacks remove it, and
	/// shieldAllFlower destroys whatever is still listed.
	/// </summary>
	private List<DynamicPlayAni_mono> m_dynameicAni;//动态动画List

	void Awake() {
		m_colloctFlowerAtlas = ColloctFlower_mono.instance.ColloctFlowerAtlas;

		m_loadOver = false;
		
		m_flowerDic = new Dictionary<int, FlowerAchData>();
		m_pagination = new Pagination();
		m_pagination_1 = new Pagination();
		m_pagination.totalPageNum = 0;
		m_pagination.curPageNum = 1;
		m_pagination_1 = m_pagination;

		m_dynameicAni = new List<DynamicPlayAni_mono>();

		// On this first call m_flowerDic is still the empty dictionary made above, so the destroy
		// step inside createCurFlower has nothing to remove.
		createAchievementDetail();
	}

	void Start() {
		// Hands shieldAllFlower to the window as its wndHideAfter callback.
		ColloctFlower_mono.instance.wndHideAfter = shieldAllFlower;
	}
	//////////////////////////////////////
	//外观 创建函数
	//////////////////////////////////////
	//整体创建
	private void createAchievementDetail() {
		// Guards against building the background, buttons and labels twice.
		if(!m_loadOver) {
			m_loadOver = true;
			createBgSprite();
			createCurFlower();

			createBtnGroup();
			createLabelGroup();
		}
	}
	
	void Update () {
	}

	// 创建背景贴图
	private void createBgSprite() {
		NGUIComponentFactory.createSprite<UISprite>(
			gameObject, "chBackg", m_colloctFlowerAtlas, "chBackg", Vector3.zero, UIWidget.Pivot.Center, true);
	} 

	//创建花朵贴图
	private void createFlowerSprite() {
		// Draws every album flower in one pass rather than one page's slice, placing flower i at
		// slot i % 12, so flowers 0 and 12 share a slot.
		m_flowerDic = ColloctFlowerData.instance.flowerAchDic;
		
		// Twelve flowers fill one spread: 24 flowers give (23 / 12) + 1 = 2 pages, 13 give 2, and
		// an empty album still counts as 1 page.
		m_pagination.totalPageNum = m_flowerDic.Count > 0 ? (m_flowerDic.Count - 1) / 12 + 1 : 1;
		m_pagination.curPageNum = 1;
		m_pagination_1 = m_pagination;

		// The first six slots form two columns on the left page (x -212 and -85) and the last six
		// on the right page (x 75 and 218), each with three rows.
		Vector3[] flowerPos = new Vector3[12]{
			new Vector3(-212f, 115f, -1f),	new Vector3(-85f, 115f, -1f), 	new Vector3(-212f, -10f, -1f), 
			new Vector3(-85f, -10f, -1f), 	new Vector3(-212f, -141f, -1f), new Vector3(-85f, -141f, -1f), 
			new Vector3(75f, 115f, -1f), 	new Vector3(218f, 115f, -1f), 	new Vector3(75f, -10f, -1f),	
			new Vector3(218f, -10f, -1f), 	new Vector3(75f, -141f, -1f), 	new Vector3(218f, -141f, -1f)
		};

		for(int i = 0; i < m_flowerDic.Count; ++i) {
			int mark = i % 12;

			string nameOrID = m_flowerDic[i].flowerAttribute.spriteName[0];
			// Flowers with an even key, such as 102, get "_S" added to the object's name; these
			// are also the keys whose colour getFlowerColor picks by room score.
			if(m_flowerDic[i].key % 2 == 0) {
				nameOrID += "_S";
			}

			m_flowerDic[i].flowerObj =  NGUIComponentFactory.createSprite<UISprite>(gameObject, nameOrID , m_colloctFlowerAtlas, 
			                                      m_flowerDic[i].flowerAttribute.spriteName[0], new Vector3(75f, 70f, 1f),
			                                      flowerPos[mark], UIWidget.Pivot.Center,
			                                      false);
			m_flowerDic[i].flowerObj.GetComponent<UISprite>().color = m_flowerDic[i].color;
			m_flowerDic[i].flowerObj.AddComponent<AddBoxColliderBehaviour_mono>();
			// The count label sits at the flower's own x and y with a different z, so it is drawn
			// over the sprite.
			Vector3 attrPos = new Vector3(m_flowerDic[i].flowerObj.transform.localPosition.x, m_flowerDic[i].flowerObj.transform.localPosition.y, -1.5f);
			m_flowerDic[i].numLabel = NGUIComponentFactory.createLabel(gameObject, "flowerNum", GlobalFont.font,  
			                                               attrPos, 0, 
			                                               UIWidget.Pivot.Center, 18, 0xFFFFFF00, UILabel.Effect.None, 0xFF484848).GetComponent<UILabel>();
			m_flowerDic[i].numLabel.text = m_flowerDic[i].getFlowerNum.ToString();
		}

		registerFlowerBehaviour();
	}

	private void registerFlowerBehaviour() {
		for(int i = 0;  i < m_flowerDic.Count; ++i) {
			// Each handler looks up which flower the hovered object belongs to by comparing it
			// with every flowerObj in the dictionary.
			m_flowerDic[i].flowerObj.GetComponent<AddBoxColliderBehaviour_mono>().hoverOver = (target) => {
				for(int k = 0; k < m_flowerDic.Count; ++k) {
					if(target == m_flowerDic[k].flowerObj) {
						createaAtributePlane(m_flowerDic[k]);
					}
				}
			};
			
			m_flowerDic[i].flowerObj.GetComponent<AddBoxColliderBehaviour_mono>().hoverOut = (target) => {
				for(int k = 0; k < m_flowerDic.Count; ++k) {
					if(target == m_flowerDic[k].flowerObj) {
						// Destroying the panel and clearing the field lets the next hover build a
						// fresh one, because createaAtributePlane skips any flower whose panel is
						// still set.
						Destroy(m_flowerDic[k].attributePlane);
						m_flowerDic[k].attributePlane = null;
					}
				}
			};

		}
	}
	
	/// <summary>
	/// Rereads the shared album and refreshes colour and count in place, without rebuilding
	/// objects.
	/// </summary>
	public void applyChange() {
		m_flowerDic = ColloctFlowerData.instance.flowerAchDic;
		
		for(int i = 0; i < m_flowerDic.Count; ++i) {
			// Only owned flowers that currently have both a sprite and a label are updated; others
			// are left as they were drawn.
			if(null != m_flowerDic[i].flowerObj && null != m_flowerDic[i].numLabel && m_flowerDic[i].isOwn) {
				m_flowerDic[i].flowerObj.GetComponent<UISprite>().color = m_flowerDic[i].color;
				m_flowerDic[i].numLabel.text = m_flowerDic[i].getFlowerNum.ToString();
			}
		}
	}

	private void createaAtributePlane(FlowerAchData flowerData) {
		// A second hover while a panel already exists returns here, so panels never stack.
		if(null != flowerData.attributePlane) {
			return;
		}
		
		// The panel is placed 130 units right of and 90 units below the hovered flower.
		Vector3 pos = new Vector3(flowerData.flowerObj.transform.localPosition.x + 130, flowerData.flowerObj.transform.localPosition.y -90f, -2f);
		flowerData.attributePlane = NGUIComponentFactory.createPanel(gameObject, "attribute", 
		                                                      pos, false);

		NGUIComponentFactory.createSprite<UISprite>(flowerData.attributePlane, "attributeBg", m_colloctFlowerAtlas, 
		                                            "attributeBg", Vector3.zero, UIWidget.Pivot.Center, true);

		NGUIComponentFactory.createLabel(flowerData.attributePlane, "flowerAttribute", GlobalFont.font, 
		                                 new Vector3(0, 20f, -1f), 0, UIWidget.Pivot.Center, 17, 0xFFFFFFFF, UILabel.Effect.None, 0xFFFFFFFF).GetComponent<UILabel>().text = flowerData.flowerAttribute.describe;

		NGUIComponentFactory.createLabel(flowerData.attributePlane, "flowerName", GlobalFont.font, 
		                                 new Vector3(-100, 82f, -1f), 0, UIWidget.Pivot.Center, 20, 0xFFFFFFFF, UILabel.Effect.None, 0xFF484848).GetComponent<UILabel>().text = flowerData.flowerAttribute.name;

		NGUIComponentFactory.createLabel(flowerData.attributePlane, "worth", GlobalFont.font, 
		                                 new Vector3(0, -63f, -1f), 0, UIWidget.Pivot.Center, 20, 0xFFFFFFFF, UILabel.Effect.None, 0xFF484848).GetComponent<UILabel>().text = flowerData.flowerAttribute.worth.ToString();
	}

	private void destoryAttributePlane() {
	}
	//画一页花朵
	private void createCurFlower() {
		// Removes whatever any earlier call drew before drawing the current page.
		destroyCurFlower();

		m_flowerDic = ColloctFlowerData.instance.flowerAchDic;
		
		// Same page count as in createFlowerSprite; it is also copied into the bottom pagination,
		// which flipOver checks against.
		m_pagination.totalPageNum = m_flowerDic.Count > 0 ? (m_flowerDic.Count - 1) / 12 + 1 : 1;
		m_pagination_1.totalPageNum = m_pagination.totalPageNum;
		Vector3[] flowerPos = new Vector3[12]{
			new Vector3(-212f, 115f, -1f),	new Vector3(-85f, 115f, -1f), 	new Vector3(-212f, -10f, -1f), 
			new Vector3(-85f, -10f, -1f), 	new Vector3(-212f, -141f, -1f), new Vector3(-85f, -141f, -1f), 
			new Vector3(75f, 115f, -1f), 	new Vector3(218f, 115f, -1f), 	new Vector3(75f, -10f, -1f),	
			new Vector3(218f, -10f, -1f), 	new Vector3(75f, -141f, -1f), 	new Vector3(218f, -141f, -1f)
		};

		// The current page picks twelve consecutive flowers: with 24 flowers, page 1 draws indices
		// 0 to 11 and page 2 draws 12 to 23; with 20 flowers page 2 stops at index 19.
		int startIndex =   12 * (m_pagination.curPageNum - 1);
		int endIndex = 12 * m_pagination.curPageNum < m_flowerDic.Count ? 
						12 * m_pagination.curPageNum : m_flowerDic.Count;
		
		for(int i = startIndex; i < endIndex; ++i) {
			int mark = i % 12;

			string nameOrID = m_flowerDic[i].flowerAttribute.spriteName[0];
			if(m_flowerDic[i].key % 2 == 0) {
				nameOrID += "_S";
			}

			m_flowerDic[i].flowerObj =  NGUIComponentFactory.createSprite<UISprite>(gameObject, nameOrID , m_colloctFlowerAtlas, 
			                                                                        m_flowerDic[i].flowerAttribute.spriteName[0], new Vector3(75f, 70f, 1f),
			                                                                        flowerPos[mark], UIWidget.Pivot.Center,
			                                                                        false);
			m_flowerDic[i].flowerObj.GetComponent<UISprite>().color = m_flowerDic[i].color;
			m_flowerDic[i].flowerObj.AddComponent<AddBoxColliderBehaviour_mono>();
			Vector3 attrPos = new Vector3(m_flowerDic[i].flowerObj.transform.localPosition.x, m_flowerDic[i].flowerObj.transform.localPosition.y, -1.5f);
			m_flowerDic[i].numLabel = NGUIComponentFactory.createLabel(gameObject, "flowerNum", GlobalFont.font,  
			                                                           attrPos, 0, 
			                                                           UIWidget.Pivot.Center, 18, 0xFFFFFF00, UILabel.Effect.None, 0xFF484848).GetComponent<UILabel>();
			m_flowerDic[i].numLabel.text = m_flowerDic[i].getFlowerNum.ToString();
		}

		// Handlers are wired only for the slice just drawn, and their search is limited to that
		// same index range.
		registerCurFlowerBehaviour(startIndex, endIndex);
	}

	private void registerCurFlowerBehaviour(int startIndex, int endIndex) {
		for(int i = startIndex;  i < endIndex; ++i) {
			// startIndex and endIndex are captured by these lambdas, so each handler searches only
			// the page it was made for.
			m_flowerDic[i].flowerObj.GetComponent<AddBoxColliderBehaviour_mono>().hoverOver = (target) => {
				for(int k = startIndex; k < endIndex; ++k) {
					if(target == m_flowerDic[k].flowerObj) {
						createaAtributePlane(m_flowerDic[k]);
					}
				}
			};
			
			m_flowerDic[i].flowerObj.GetComponent<AddBoxColliderBehaviour_mono>().hoverOut = (target) => {
				for(int k = startIndex; k < endIndex; ++k) {
					if(target == m_flowerDic[k].flowerObj) {
						Destroy(m_flowerDic[k].attributePlane);
						m_flowerDic[k].attributePlane = null;
					}
				}
			};
			
		}		
	}

	//显示之后
	private void apperFlower() {
		// Page labels are refreshed before the flowers are redrawn; both read
		// m_pagination.curPageNum.
		apperPageLabel();
		createCurFlower();
	}

	//按钮组
	private void createBtnGroup() {
		ButtonBaseBehaviour_mono leftBtnBhav = NGUIComponentFactory.createImageButton(gameObject, 
		                                                                              "leftBtn", m_colloctFlowerAtlas, 
		                                                                              "left2", "left1", "left3", 
		                                                                              new Vector3(58f, 58f ,1f), 
		                                                                              new Vector3(-310f, 0f, -1f),
		                                                                              null, null,true).AddComponent<ButtonBaseBehaviour_mono>();
		// The left arrow pages back and the right arrow pages forward.
		leftBtnBhav.clickHander = (target) => {
			flipOver(true);
		};

		ButtonBaseBehaviour_mono rightBtnBhav = NGUIComponentFactory.createImageButton(gameObject, 
		                                                                               "rightBtn", m_colloctFlowerAtlas, 
		                                                                               "right2", "right1", "right3", 
		                                                                               new Vector3(58f, 58f ,1f), 
		                                                                               new Vector3(310f, 0f, -1f),
		                                                                               null, null,true).AddComponent<ButtonBaseBehaviour_mono>();
		rightBtnBhav.clickHander = (target) => {
			flipOver(false);
		};
	}

	/// <summary>
	/// Moves m_pagination_1 at once and starts the turn animation; m_pagination and the drawn
	/// flowers change only in the finish callback.
	/// </summary>
	private void flipOver(bool pageUp) {
		if(!m_loadOver) {
			return;
		}

		if(pageUp) {
			// Clicks on the first page going back, or the last page going forward, do nothing.
			if(m_pagination_1.curPageNum > 1) {
				--m_pagination_1.curPageNum;
				DynamicPlayAni_mono dynameic = gameObject.AddComponent<DynamicPlayAni_mono>();
				m_dynameicAni.Add(dynameic);
				// The back flip plays the turn animation in reverse order, and the forward flip
				// plays it in normal order.
				dynameic.playAni2("pageTuring06", 2051, new Vector3(580, 434, 1f), new Vector3(0, 0, -2f), 
				                  12, false, true, UIWidget.Pivot.Center, true, UISpriteAnimation.AniMode.NegativeSequence);
				// When the animation ends it calls onflipOverUp with itself, which is how the
				// callback finds the entry to remove.
				dynameic.onFinishedPlay = this.onflipOverUp;
			} 
		} else {
			if(m_pagination_1.curPageNum < m_pagination_1.totalPageNum) {
				++m_pagination_1.curPageNum;
				DynamicPlayAni_mono dynameic = gameObject.AddComponent<DynamicPlayAni_mono>();
				m_dynameicAni.Add(dynameic);
				dynameic.playAni2("pageTuring01", 2051, new Vector3(580, 434, 1f), new Vector3(0, 0, -2f), 
				                  12, false, true, UIWidget.Pivot.Center, true, UISpriteAnimation.AniMode.Sequence);
				dynameic.onFinishedPlay = this.onflipOverDown;
			}
		}
	}

	private void onflipOverUp(DynamicPlayAni_mono dynameic) {
		// Takes the finished animation out of the list so shieldAllFlower will not try to destroy
		// it again.
		if(m_dynameicAni.Contains(dynameic)) {
			m_dynameicAni.Remove(dynameic);
		}
		
		// Moves the drawn page, then redraws the labels and flowers for it.
		--m_pagination.curPageNum;
		destoryAttributePlane();
		apperFlower();
	}

	private void onflipOverDown(DynamicPlayAni_mono dynameic) {
		if(m_dynameicAni.Contains(dynameic)) {
			m_dynameicAni.Remove(dynameic);
		}
		
		++m_pagination.curPageNum;
		destoryAttributePlane();
		apperFlower();
	}

	//页数label
	private void createLabelGroup() {
		m_leftPage = NGUIComponentFactory.createLabel(gameObject, "leftPageNum", GlobalFont.font, 
		                                              new Vector3(-150, -210f, -1f), 0, UIWidget.Pivot.Center, 18,
		                                              0xFFFFFF00, UILabel.Effect.None, 0xFF484848).GetComponent<UILabel>();
		m_rightPage = NGUIComponentFactory.createLabel(gameObject, "rightPageNum", GlobalFont.font, 
		                                               new Vector3(150f, -210f, -1f), 0, UIWidget.Pivot.Center, 18,
		                                               0xFFFFFF00, UILabel.Effect.None, 0xFF484848).GetComponent<UILabel>();

	}
	
	private void apperPageLabel() {
		// Each spread shows two page numbers: spread 2 is labelled 3 and 4.
		m_leftPage.text = string.Format("第 {0} 页", m_pagination.curPageNum * 2 - 1);
		m_rightPage.text = string.Format("第 {0} 页", m_pagination.curPageNum * 2);
	}
	////////////////////////////////
	//逻辑
	///////////////////////////////
	private void shieldAllFlower() {
		// Removes every drawn flower, label and hover panel, then destroys any page-turn animation
		// that has not finished yet.
		destroyCurFlower();
		
		for(int i = 0; i < m_dynameicAni.Count; ++i) {
			m_dynameicAni[i].destroyAni(false);
		}
		
		m_dynameicAni.Clear();
	}

	//删除当前页的花朵
	private void destroyCurFlower() {
		// Walks the whole album rather than the current slice, so objects left over from any page
		// are removed.
		for(int i = 0; i < m_flowerDic.Count; ++i) {

			if(null != m_flowerDic[i].flowerObj) {
				Destroy(m_flowerDic[i].flowerObj);
			}

			if(null != m_flowerDic[i].numLabel) {
				Destroy(m_flowerDic[i].numLabel.gameObject);
			}
			
			if(null != m_flowerDic[i].attributePlane) {
				Destroy(m_flowerDic[i].attributePlane);
			}
		}
	}

	public void appear(bool isActive) {
		// Every show or hide starts again at the first spread.
		m_pagination.curPageNum = 1;
		m_pagination_1 = m_pagination;

		// SetActive is called only when the state really changes.
		if(isActive != gameObject.activeInHierarchy) {
            gameObject.SetActive(isActive);
		}

		// Redrawing on show picks up album data that arrived while the page was hidden.
		if(isActive) {
			apperFlower();
		}
	}
}
