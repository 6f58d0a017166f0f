/*
 * Builds NGUI widget hierarchies in code: buttons, labels, sprites, panels, check boxes, scroll
 * bars, sliders, popup lists, progress bars and a clipped scrolling-number strip. Each public
 * method follows the same pattern: create or add a child under the given parent, attach NGUI
 * widgets and components, wire the components to the sprites they drive, and return the root
 * object or its main component. The composite builders reuse the simpler ones, chiefly
 * createSprite, createLabel and createPanel. Depths are taken from NGUITools.CalculateNextDepth
 * before or between child creation, so later widgets stack above earlier ones. Position is usually
 * set last, after colliders have been sized from the widget bounds.
 */
using UnityEngine;
using System.Collections.Generic;

public class NGUIComponentFactory
{
	/// <summary>
	/// Parent之下第一个子物体 i.e. 背景，名字必须Background.
	/// </summary>
	public static GameObject createButton(GameObject parent,
		string buttonName,
		UIAtlas buttonAtlas,
		string spriteInAtlas,
		Vector3 scale, Vector3 position,
		bool makePixelPerfect = true)
	{
		// The depth is read before the new child exists, so the background gets the next depth
		// above every widget already under parent.
		int currentDepth = NGUITools.CalculateNextDepth(parent);
		GameObject generatedGameObject = NGUITools.AddChild(parent);
		generatedGameObject.name = buttonName;
		
		// The visible background lives on its own child object. The collider, button and tween
		// components go on the outer object so that clicks and scaling act on the whole button.
		UISlicedSprite visibleSprite = NGUITools.AddWidget<UISlicedSprite>(generatedGameObject);
		visibleSprite.name = "Background";
		visibleSprite.depth = currentDepth;
		visibleSprite.atlas = buttonAtlas;
		visibleSprite.spriteName = spriteInAtlas;
		// The scale is applied before MakePixelPerfect, so when makePixelPerfect is true the
		// pixel-perfect pass has the final say on the size.
		visibleSprite.transform.localScale = scale;
		if (makePixelPerfect)
		{
			visibleSprite.MakePixelPerfect();
		}
		
		// The collider is sized from the widgets under the button, so it must come after the
		// background has its final scale.
		NGUITools.AddWidgetCollider(generatedGameObject);
		
		UIButton button = generatedGameObject.AddComponent<UIButton>();
		// UIButton tints the background child, not the root. UIButtonScale and UIButtonOffset keep
		// their default targets.
		button.tweenTarget = visibleSprite.gameObject;
		generatedGameObject.AddComponent<UIButtonScale>();
		generatedGameObject.AddComponent<UIButtonOffset>();
		// The position is set only at the end, on the root. The background stays at local zero
		// inside it.
		generatedGameObject.transform.localPosition = position;

		return generatedGameObject;
	}

	public static GameObject createLabelButton(GameObject parent,
		string buttonName,
		UIAtlas buttonAtlas,
		string spriteInAtlas,
		Vector3 scale,
		Vector3 position,
		string buttonLabel,
		UIFont lbFont,
		UIWidget.Pivot pivot = UIWidget.Pivot.Center,
		int fontSize = 12,
		uint color = 0xffffff00,
		UILabel.Effect effect = UILabel.Effect.Outline,
		uint effectColor = 0xff484848)
	{
		// createButton is always called with makePixelPerfect left at true here, and the label is
		// parented to the returned button root.
		GameObject button = createButton(parent, buttonName, buttonAtlas, spriteInAtlas, scale, position);
		// A z of -1 places the label in front of the background sprite inside the button. The
		// outline effect default differs from createLabel's own default of None.
		GameObject labelFrom = createLabel(button, buttonName + "_label",
			lbFont, new Vector3(0.0f, 0.0f, -1.0f),
			0, pivot, fontSize, color, effect, effectColor);
		labelFrom.GetComponent<UILabel>().text = buttonLabel;
		
		return button;
	}

	/// <summary>
	/// This overload does not touch the transform scale, so the size comes from AddWidget's default
	/// plus MakePixelPerfect. Pass a scale with the other overload when the size matters.
	/// </summary>
	public static GameObject createSprite<T>(GameObject parent, string name, UIAtlas atlas, string spriteInAtlas,
		Vector3 position = default(Vector3), UIWidget.Pivot pivot = UIWidget.Pivot.Center, bool makePixelPerfect = true) where T : UISprite
	{
		T sprite = NGUITools.AddWidget<T>(parent);
		sprite.name = name;
		sprite.atlas = atlas;
		sprite.spriteName = spriteInAtlas;
		// The pivot is set before MakePixelPerfect, so the pixel-perfect adjustment is done
		// against the chosen pivot.
		sprite.pivot = pivot;

		GameObject spriteGO = sprite.gameObject;
		Transform spriteT = spriteGO.transform;
		spriteT.localPosition = position;

		if (makePixelPerfect)
		{
			sprite.MakePixelPerfect();
		}
		
		return spriteGO;
	}
	
	public static GameObject createSprite<T>(GameObject parent, string name, UIAtlas atlas, string spriteInAtlas, 
		Vector3 scale, Vector3 position, UIWidget.Pivot pivot = UIWidget.Pivot.Center, bool makePixelPerfect = true) where T : UISprite
	{
		T sprite = NGUITools.AddWidget<T>(parent);
		sprite.name = name;
		sprite.atlas = atlas;
		sprite.spriteName = spriteInAtlas;
		sprite.pivot = pivot;
		GameObject spriteGO = sprite.gameObject;
		Transform spriteT = spriteGO.transform;
		// The scale is assigned before MakePixelPerfect. With makePixelPerfect true the final size
		// therefore depends on that call rather than only on the scale given.
		spriteT.localScale = scale;
		spriteT.localPosition = position;
		
		if (makePixelPerfect)
		{
			sprite.MakePixelPerfect();
		}
		
		return spriteGO;
	}

	/// <summary>
	/// Unlike createSprite, no atlas is assigned here. The texture and sprite are handed to
	/// ImageLoader_mono on the same object, and spriteName doubles as both the object name and the
	/// sprite name.
	/// </summary>
	public static GameObject loadSprite(GameObject parent, string spriteName, 
		Vector3 scale, Vector3 position, Texture2D m_tex, UIWidget.Pivot pivot = UIWidget.Pivot.Center, bool makePixelPerfect = true)
	{
		UISprite sprite = NGUITools.AddWidget<UISprite>(parent);
		sprite.name = spriteName;
		sprite.spriteName = spriteName;
		sprite.pivot = pivot;
		GameObject spriteGO = sprite.gameObject;
		spriteGO.name = spriteName;
		Transform spriteT = spriteGO.transform;
		spriteT.localScale = scale;
		spriteT.localPosition = position;
		spriteGO.AddComponent<ImageLoader_mono>().imageLoad(m_tex, sprite);
		if (makePixelPerfect)
		{
			sprite.MakePixelPerfect();
		}
		return spriteGO;
	}
	
	/// <summary>
	/// Builds the panel object by hand rather than through NGUITools.AddChild. It copies the
	/// parent's layer so the same camera renders it, and resets rotation and scale so only position
	/// differs from the parent.
	/// </summary>
	public static GameObject createPanel(GameObject parent, string windowName, Vector3 position, bool parentCamera = false)
	{
		GameObject newPanel = new GameObject(windowName);
		newPanel.layer = parent.layer;
		Transform T = newPanel.transform;
		T.parent = parent.transform;
		T.localRotation = Quaternion.identity;
		T.localScale = Vector3.one;
		T.localPosition = position;
		newPanel.AddComponent<UIPanel>();
		return newPanel;
	}
	
	public static GameObject createLabel(GameObject parent, string labelName, UIFont font, Vector3 position,
		int labelWidth = 0, UIWidget.Pivot pivot = UIWidget.Pivot.Center, int fontSize = 12, uint color = 0xffffff00, 
		UILabel.Effect effect = UILabel.Effect.None, uint effectColor = 0xff484848, 
	    bool multiLine = true)
	{
		// The depth is computed from the label's own object after AddWidget, not from parent as
		// the other builders do.
		UILabel label = NGUITools.AddWidget<UILabel>(parent);
		label.depth = NGUITools.CalculateNextDepth(label.gameObject);
		label.gameObject.name = labelName;
		label.font = font;			
	    // With a labelWidth of 0, no wrapping width is given.
	    label.lineWidth = labelWidth;
	    label.supportEncoding = true;
	    label.effectStyle = effect;
		label.effectColor = UnityUtils.parseColor(effectColor);
		label.pivot = pivot;		
		label.color = UnityUtils.parseColor(color);
		label.multiLine = multiLine;
		
		Transform labelT = label.gameObject.transform;
		labelT.localPosition = position;
		// Text size is driven by the transform scale, so fontSize 12 gives a local scale of (12,
		// 12, 1).
		labelT.localScale = new Vector3(fontSize, fontSize, 1.0f);

		return label.gameObject;
	}
	
	public static GameObject createCheckBox(GameObject parent, string checkBoxName, UIAtlas atlas, 
		string bgInAtlas, string markInAtlas, UIFont labelFont, string labelValue, Vector3 position, 
		int fontSize = 12, uint color = 0xfff6ad00)
	{
		// The depth is taken from parent before any child is added and is given to the background
		// below.
		int currentDepth = NGUITools.CalculateNextDepth(parent);
		GameObject generatedGameObject = NGUITools.AddChild(parent);
		generatedGameObject.name = checkBoxName;
		
		// The background and check mark both go through createSprite with makePixelPerfect at its
		// default of true. The fixed sizes of 22x21 and 23x22 are passed as the scale before that
		// pass.
		GameObject background = createSprite<UISlicedSprite>(generatedGameObject, "Background", atlas,
			bgInAtlas, new Vector3(22.0f, 21.0f, 1.0f), Vector3.zero);
		background.GetComponent<UISlicedSprite>().depth = currentDepth;
		
		GameObject checkMark = createSprite<UISprite>(generatedGameObject, "Checkmark", atlas,
			markInAtlas, new Vector3(23.0f, 22.0f, 1.0f), Vector3.zero);
		// The depth is recomputed after the background exists under parent, so the check mark
		// lands above the background and draws over it.
		checkMark.GetComponent<UISprite>().depth = NGUITools.CalculateNextDepth(parent);
		
		if (labelFont != null)
		{
			// The label sits 16 units to the right with a Left pivot, so its text starts beside
			// the box. It is created only when a font is given, and it stays empty when labelValue
			// is null.
			GameObject labelNg = createLabel(generatedGameObject, "Label", labelFont, new Vector3(16.0f, 0.0f, 0.0f), 
				0, UIWidget.Pivot.Left, fontSize, color);
			if (labelValue != null)
			{
				labelNg.GetComponent<UILabel>().text = labelValue;
			}
		}
		
		// Added after all children exist, so the collider covers the background, the mark and the
		// label together.
		NGUITools.AddWidgetCollider(generatedGameObject);
		
		UICheckbox checkbox = generatedGameObject.AddComponent<UICheckbox>();
		// UICheckbox shows or hides this sprite to reflect the checked state.
		checkbox.checkSprite = checkMark.GetComponent<UISprite>();
		
		UIButton button = generatedGameObject.AddComponent<UIButton>();
		button.tweenTarget = background;
		// Both the tint and the scale feedback target only the background, so the label does not
		// scale when pressed.
		generatedGameObject.AddComponent<UIButtonScale>().tweenTarget = background.transform;
		
		generatedGameObject.transform.localPosition = position;
		
		return generatedGameObject;
	}

	#region 创建数字滚动动画
	public static GameObject createScrollNumGroup(GameObject parent, string name, int singleHeight, int singleWidth,
		Vector3 position, Vector3 numSpriteScale,
		int maxLen, UIAtlas atlas, string numInAtlas)
	{
		// The group root is a panel so that hard clipping can hide the digits scrolled out of
		// view.
		GameObject panel_go = createPanel(parent, name, position);
		UIPanel panel = panel_go.GetComponent<UIPanel>();
		panel.clipping = UIDrawCall.Clipping.HardClip;
		// The clip window is centred on the panel origin with a height of singleHeight. For
		// example, with singleHeight 30 it spans y -15 to 15.
		panel.clipRange = new Vector4(0, 0, 0, singleHeight);

		// The group component receives the per-digit behaviours and maxLen only after the loop,
		// once every slot exists.
		ScrollNumGroupBehaviour scrollNumGroup = panel_go.AddComponent<ScrollNumGroupBehaviour>();
		ScrollNumBehaviour[] views = new ScrollNumBehaviour[maxLen];

		for (int i = 0; i < maxLen; ++i)
		{
			// Digit i is placed at x = i * singleWidth and y = singleHeight / 2. For example,
			// singleWidth 20 and maxLen 3 give x values 0, 20 and 40, all at y 15 when
			// singleHeight is 30.
			UISprite sprite = createSprite<UISprite>(panel_go, "num_" + i, atlas, numInAtlas, numSpriteScale,
				new Vector3(i * singleWidth, singleHeight * 0.5f, position.z), UIWidget.Pivot.Center).GetComponent<UISprite>();
			// The pivot is switched to Top after creation, so each digit hangs down from the top
			// edge of the clip window at y = singleHeight / 2.
			sprite.pivot = UIWidget.Pivot.Top;
			ScrollNumBehaviour num = sprite.gameObject.AddComponent<ScrollNumBehaviour>();
			// Each digit moves in steps of one clip-window height, so exactly one row fits the
			// window at a time.
			num.movingStep = singleHeight;
			views[i] = num;
		}

		scrollNumGroup.scrollNumBehaviours = views;
		scrollNumGroup.maxLen = maxLen;

		return panel_go;
	}
	#endregion

	#region 创建带有状态切换的button和带字体的button
	public static GameObject createImageButton(GameObject parent, string name, UIAtlas atlas, 
		string normalName, string hoverName, string pressedName, 
		Vector3 scale, Vector3 position, 
		UIFont font = null, string lbValue = null, bool makePixelPerfect = true)
	{
		int currentDepth = NGUITools.CalculateNextDepth(parent);
		GameObject generatedGameObject = NGUITools.AddChild(parent);
		generatedGameObject.name = name;

		// Precondition: normalName must exist in the atlas, because spr is dereferenced
		// immediately.
		UIAtlas.Sprite spr = atlas.GetSprite(normalName);
		// When the inner and outer rectangles are equal the sprite has no border to slice, so a
		// plain UISprite is used. Otherwise a UISlicedSprite is used so the border stays
		// unstretched when scaled.
		UISprite visibleSprite = spr.inner == spr.outer ? NGUITools.AddWidget<UISprite>(generatedGameObject) : NGUITools.AddWidget<UISlicedSprite>(generatedGameObject);
		visibleSprite.name = "Background";
		visibleSprite.depth = currentDepth;
		visibleSprite.atlas = atlas;
		visibleSprite.spriteName = normalName;
		visibleSprite.transform.localScale = scale;
		if (makePixelPerfect)
		{
			visibleSprite.MakePixelPerfect();
		}

		if (font != null)
		{
			// The label has a fixed scale of 12 and an outline effect. At z -1 it sits in front of
			// the background. It is only created when a font is given.
			UILabel label = NGUITools.AddWidget<UILabel>(generatedGameObject);
			label.gameObject.transform.localScale = new Vector3(12f, 12f, 1f);
			label.effectStyle = UILabel.Effect.Outline;
			label.font = font;
			label.text = lbValue;
			label.gameObject.transform.localPosition = new Vector3(0.5f, 0.5f, -1f);
			if (makePixelPerfect)
			{
				label.MakePixelPerfect();
			}
		}
		
		// Sized after the background and optional label exist, so the collider covers both.
		NGUITools.AddWidgetCollider(generatedGameObject);
		
		UIImageButton button = generatedGameObject.AddComponent<UIImageButton>();
		// UIImageButton swaps the background's sprite name between these three states. All three
		// names must be present in the same atlas.
		button.target = visibleSprite;
		button.normalSprite = normalName;
		button.hoverSprite = hoverName;
		button.pressedSprite = pressedName;

		generatedGameObject.transform.localPosition = position;
		
		return generatedGameObject;
	}

	/// <summary>
	/// Same construction as createImageButton, but the third sprite name is the clicked or selected
	/// state of UIImageButton2 instead of a hover state.
	/// </summary>
	public static GameObject createImageButton2(GameObject parent, string name, UIAtlas atlas, 
		string normalName, string pressedName, string selectedName,
		Vector3 scale, Vector3 position,
		UIFont font = null, string lbValue = null, bool makePixelPerfect = true)
	{
		int currentDepth = NGUITools.CalculateNextDepth(parent);
		GameObject generatedGameObject = NGUITools.AddChild(parent);
		generatedGameObject.name = name;
		
		UIAtlas.Sprite spr = atlas.GetSprite(normalName);
		UISprite visibleSprite = spr.inner == spr.outer ? NGUITools.AddWidget<UISprite>(generatedGameObject) : NGUITools.AddWidget<UISlicedSprite>(generatedGameObject);
		visibleSprite.name = "Background";
		visibleSprite.depth = currentDepth;
		visibleSprite.atlas = atlas;
		visibleSprite.spriteName = normalName;
		visibleSprite.transform.localScale = scale;
		if (makePixelPerfect)
		{
			visibleSprite.MakePixelPerfect();
		}
		
		if (font != null)
		{
			UILabel label = NGUITools.AddWidget<UILabel>(generatedGameObject);
			label.gameObject.transform.localScale = new Vector3(12f, 12f, 1f);
			label.effectStyle = UILabel.Effect.Outline;
			label.font = font;
			label.text = lbValue;
			label.gameObject.transform.localPosition = new Vector3(0.5f, 0.5f, -1f);
			if (makePixelPerfect)
			{
				label.MakePixelPerfect();
			}
		}
		
		NGUITools.AddWidgetCollider(generatedGameObject);
		
		UIImageButton2 button = generatedGameObject.AddComponent<UIImageButton2>();
		button.target = visibleSprite;
		button.normalSprite = normalName;
		button.pressedSprite = pressedName;
		button.clickedSprite = selectedName;
		
		generatedGameObject.transform.localPosition = position;
		
		return generatedGameObject;
	}
	#endregion

	#region 创建滚动条
	/// <summary>
	/// Creates the scroll bar.
	/// </summary>
	/// <returns>The scroll bar.</returns>
	/// <param name="parent">将父游戏对象.</param>
	/// <param name="name">滚动条名字.</param>
	/// <param name="atlas">精灵集文件.</param>
	/// <param name="direction">滚动条的方向.</param>
	/// <param name="trackName">精灵集里轨道的名字.</param>
	/// <param name="thumbName">精灵集里滚柄的名字.</param>
	/// <param name="trackSize">轨道的大小.</param>
	/// <param name="thumbSize">滚柄的大小.</param>
	/// <param name="position">滚动条的位置.</param>
	public static GameObject createScrollBar(GameObject parent, string name, UIAtlas atlas, 
		UIScrollBar.Direction direction, 
		string trackName, string thumbName, 
		Vector3 trackSize, Vector3 thumbSize, 
		Vector3 position)
	{
		int currentDepth = NGUITools.CalculateNextDepth(parent);
		GameObject generatedGameObject = NGUITools.AddChild(parent);
		generatedGameObject.name = name;

		// The track is always made pixel perfect, while the thumb keeps the exact thumbSize scale
		// it is given.
		UISlicedSprite visibleTrackSprite = NGUITools.AddWidget<UISlicedSprite>(generatedGameObject);
		visibleTrackSprite.name = "Background";
		visibleTrackSprite.depth = currentDepth;
		visibleTrackSprite.atlas = atlas;
		visibleTrackSprite.spriteName = trackName;
		visibleTrackSprite.transform.localScale = trackSize;
		visibleTrackSprite.MakePixelPerfect();
		
		// The thumb gets no explicit depth, so it keeps whatever depth AddWidget assigned when it
		// was added after the track.
		UISlicedSprite visibleThumbSprite = NGUITools.AddWidget<UISlicedSprite>(generatedGameObject);
		visibleThumbSprite.name = "Foreground";
		visibleThumbSprite.atlas = atlas;
		visibleThumbSprite.spriteName = thumbName;
		visibleThumbSprite.transform.localScale = thumbSize;
		
		UIScrollBar scrollBar = generatedGameObject.AddComponent<UIScrollBar>();
		scrollBar.background = visibleTrackSprite;
		scrollBar.foreground = visibleThumbSprite;
		scrollBar.direction = direction;
		// Starts with a bar covering 0.3 of the track at scroll value 0.3. ForceUpdate lays out
		// the thumb immediately instead of waiting for the component's next update.
		scrollBar.barSize = 0.3f;
		scrollBar.scrollValue = 0.3f;
		scrollBar.ForceUpdate();
		
		// Both the track and the thumb get colliders so either can receive clicks and drags.
		NGUITools.AddWidgetCollider(visibleTrackSprite.gameObject);
		NGUITools.AddWidgetCollider(visibleThumbSprite.gameObject);

		generatedGameObject.transform.localPosition = position;

		return generatedGameObject;
	}
	#endregion

	#region 文字输入相关
	/// <summary>
	/// Turns an existing label into a text field instead of creating a new object. The label's
	/// object gets the UIInput and a collider sized to the label.
	/// </summary>
	public static GameObject createInput(UILabel label, int maxChars, int lineCount = 1)
	{
		GameObject go = label.gameObject;
		UIInput input = go.AddComponent<UIInput>();
		input.label = label;
		input.maxChars = maxChars;
		
		NGUITools.AddWidgetCollider(go);
		label.maxLineCount = lineCount;
		
		return go;
	}
	#endregion

	#region 多骨架相关
	/// <summary>
	/// No texture is assigned here, so the caller must set one on the returned UITexture.
	/// </summary>
	public static UITexture createUITexture(GameObject parent, string name, Vector3 position, Vector3 scale, bool makePixelPerfect)
	{
		UITexture uiTex = NGUITools.AddWidget<UITexture>(parent);
		GameObject go = uiTex.gameObject;
		go.name = name;
		go.transform.localPosition = position;
		go.transform.localScale = scale;
		if (makePixelPerfect)
		{
			uiTex.MakePixelPerfect();
		}
		return uiTex;
	}
	#endregion 

	#region 下拉列表
	public static UIPopupList createPopupList(GameObject parent,
		string popupListName,
		Vector3 popupScale, Vector3 popupPostion,
		UIAtlas atlas, UIFont font, 
		string bgSpr, string highlightSpr,
		List<string> items,
		string labelName, int frontSize, Vector3 labPos, 
		string SlicedSprite, Vector3 sprScale,Vector3 sprPos,
		UIWidget.Pivot pivot = UIWidget.Pivot.Center,
		float textScale = 1f, bool makePixelPerfect = true)
	{
		// No depth is calculated for the root. The sliced sprite and the label are given fixed
		// depths 0 and 1 further down.
		GameObject generatedGameObject = NGUITools.AddChild(parent);

		BoxCollider boxColl = generatedGameObject.AddComponent<BoxCollider>();
		boxColl.isTrigger = true;
		// The collider is centred at half the sprite width and spans x 0 to sprScale.x. For
		// example, sprScale (200, 30, 1) gives a centre of (100, 0, -0.5) and covers y -15 to 15.
		// The -0.5 on z puts it in front of the widgets.
		boxColl.center = new Vector3(sprScale.x / 2f, 0.0f, -0.5f);
		boxColl.size = sprScale;

		generatedGameObject.name = popupListName;
		generatedGameObject.transform.localPosition = popupPostion;
		// The collider's size is in the root's local units, so popupScale scales it as well.
		generatedGameObject.transform.localScale = popupScale;
		
		UIPopupList component = generatedGameObject.AddComponent<UIPopupList>();
		component.atlas = atlas;
		component.font = font;
		component.backgroundSprite = bgSpr;
		component.highlightSprite = highlightSpr;
		component.items = items;
		component.textScale = textScale;
		// The item list appears below the control, built from backgroundSprite and highlightSprite
		// in the same atlas.
		component.position = UIPopupList.Position.Below;

		GameObject generatedSlicedSprite = createSprite<UISlicedSprite>(
			generatedGameObject, "SlicedSprite", atlas, SlicedSprite,
			sprScale, sprPos, pivot, makePixelPerfect);
		generatedSlicedSprite.GetComponent<UISlicedSprite>().depth = 0;

		GameObject generatedLabel = createLabel(generatedGameObject, "Label", font,
			labPos, 0, pivot, frontSize);
		// The label draws over the sliced sprite at depth 0. It is wired as textLabel so the
		// chosen item's text shows on it.
		generatedLabel.GetComponent<UILabel>().depth = 1;
		component.textLabel = generatedLabel.GetComponent<UILabel>();

		UIButton button = generatedGameObject.AddComponent<UIButton>();
		button.tweenTarget = generatedSlicedSprite;

		if(component == null)
		{
			Debug.LogError("error.");
			return null;
		}
		return component;
	}
	#endregion

	#region 滑动条
	public static UISlider createSlider(GameObject parent, 
		string sliderName,
		Vector3 sliderScale, Vector3 sliderPos,
		UIAtlas atlas,
		string bgSpr, Vector3 bgSprScale,
		string fgSpr, Vector3 fgSprScale,
		string thumbSpr, Vector3 tSprScale, bool makePixelPerfect = true)
	{
		GameObject generatedGameObject = NGUITools.AddChild(parent);
		generatedGameObject.transform.localScale = sliderScale;
		generatedGameObject.transform.localPosition = sliderPos;

		BoxCollider boxColl = generatedGameObject.AddComponent<BoxCollider>();
		boxColl.isTrigger = true;
		// The collider is centred at half the background width. For example, bgSprScale (300, 20,
		// 1) gives a centre of (150, 0, -0.5), covering x 0 to 300, which matches the left-pivoted
		// background drawn from the origin.
		boxColl.center = new Vector3(bgSprScale.x / 2f, 0.0f, -0.5f);
		boxColl.size = bgSprScale;

		generatedGameObject.name = sliderName;
		// UISlider is added before its sprites exist, and its fields are only assigned once all
		// three sprites are built.
		UISlider component = generatedGameObject.AddComponent<UISlider>();

		// The background and foreground share a Left pivot at the origin, so the foreground grows
		// rightward over the background as the value rises. The thumb uses a Center pivot.
		GameObject generatedBgSprite = createSprite<UISlicedSprite>(
			generatedGameObject, "background", atlas, bgSpr, 
			bgSprScale, Vector3.zero, UIWidget.Pivot.Left, makePixelPerfect);
		GameObject generatedFgSprite = createSprite<UISlicedSprite>(
			generatedGameObject, "foreground", atlas, fgSpr, 
			fgSprScale, Vector3.zero, UIWidget.Pivot.Left, makePixelPerfect);
		GameObject generatedTSprite = createSprite<UISlicedSprite>(
			generatedGameObject, "thumb", atlas, thumbSpr, 
			tSprScale, Vector3.zero, UIWidget.Pivot.Center, makePixelPerfect);

		// The thumb has its own collider so it can be dragged directly. UIButtonColor and
		// UIButtonScale give it hover and press feedback with their default targets.
		BoxCollider thumbColl = generatedTSprite.AddComponent<BoxCollider>();
		thumbColl.isTrigger = true;

		UIButtonColor btnColor = generatedTSprite.AddComponent<UIButtonColor>();
		UIButtonScale btnScale = generatedTSprite.AddComponent<UIButtonScale>();
		
		// fullSize takes the background's x and y, so a value of 1 stretches the foreground to the
		// full background width.
		component.fullSize = new Vector2(bgSprScale.x, bgSprScale.y);
		component.foreground = generatedFgSprite.transform;
		component.thumb = generatedTSprite.transform;
		component.direction = UISlider.Direction.Horizontal;

		return component;
	}
	#endregion

#region 创建图片动画
	/// <summary>
	/// 创建精灵动画，
	/// </summary>
	/// <returns>The sprite animation.</returns>
	/// <param name="parent">Parent.</param>
	/// <param name="firstSpriteName">First sprite name.</param>
	/// <param name="scale">Scale.</param>
	/// <param name="position">Position.</param>
	/// <param name="atlas">Atlas.</param>
	/// <param name="fps">Fps.</param>
	/// <param name="loop">If set to <c>true</c> loop.</param>
	public static GameObject createSpriteAni(GameObject parent, string firstSpriteName, Vector3 scale, Vector3 position, 
		UIAtlas atlas, int fps = 24, bool loop = false, UIWidget.Pivot pivot = UIWidget.Pivot.Center, 
		bool makePixelPerfect = true, UISpriteAnimation.AniMode playMode = UISpriteAnimation.AniMode.Sequence)
	{
		// The first frame's name is used both as the object name and as the initial sprite.
		// MakePixelPerfect is not called here; the flag is passed to the animation component
		// instead.
		UISprite sprite = NGUITools.AddWidget<UISprite>(parent);
		sprite.name = firstSpriteName;
		sprite.atlas = atlas;
		sprite.spriteName = firstSpriteName;
		sprite.pivot = pivot;
		GameObject spriteGO = sprite.gameObject;
		UISpriteAnimation aniPlayer = spriteGO.AddComponent<UISpriteAnimation>();
		aniPlayer.framesPerSecond = fps;
		aniPlayer.loop = loop;
		aniPlayer.playMode = playMode;
		aniPlayer.isMakePixelPerfect = makePixelPerfect;
		Transform spriteT = spriteGO.transform;
		spriteT.localScale = scale;
		spriteT.localPosition = position;
		
		return spriteGO;
	}
#endregion

#region 进度条
	public static GameObject createProgressBar(GameObject parent, string name, 
		Vector3 sliderScale, Vector3 sliderPos, Vector2 fullSize,
		string bgSprName, Vector3 bgScale, Vector3 bgPos,
		string fgSprName, Vector3 fgScale, Vector3 fgPos,
		UIAtlas atlas, 
		UIFilledSprite.FillDirection dir = UIFilledSprite.FillDirection.Horizontal,
		UIWidget.Pivot pivot = UIWidget.Pivot.Center, bool makePixelPerfect = true)
	{
		// The root is created with new GameObject and re-parented by hand, so rotation is not
		// reset. The layer is copied from the parent afterwards so the parent's camera renders it.
		GameObject generatedGameObject = new GameObject(name);
		UISlider component = generatedGameObject.AddComponent<UISlider>();
		generatedGameObject.transform.parent = parent.transform;
		generatedGameObject.transform.localScale = sliderScale;
		generatedGameObject.transform.localPosition = sliderPos;
		// fullSize sets the foreground's extent at full value. The foreground is a UIFilledSprite
		// whose fill runs in direction dir. This bar has no thumb.
		component.fullSize = fullSize;
		generatedGameObject.layer = parent.layer;

		GameObject generatedS = createSprite<UISprite>(generatedGameObject,
			"background", atlas, bgSprName, 
			bgScale, bgPos, pivot, makePixelPerfect);
		GameObject generatedForegroundFilled = createSprite<UIFilledSprite>(generatedGameObject,
			"Foreground", atlas, fgSprName, 
			fgScale, fgPos, pivot, makePixelPerfect);

		generatedForegroundFilled.GetComponent<UIFilledSprite>().fillDirection = dir;
		
		component.foreground = generatedForegroundFilled.transform;
		
		return generatedGameObject;
	}

	/// <summary>
	/// Identical to createProgressBar except that no background sprite is created, so only the
	/// filled foreground is drawn.
	/// </summary>
	public static GameObject createProgressBar2(GameObject parent, string name, 
		Vector3 sliderScale, Vector3 sliderPos, Vector2 fullSize,
		string fgSprName, Vector3 fgScale, Vector3 fgPos,
		UIAtlas atlas, 
		UIFilledSprite.FillDirection dir = UIFilledSprite.FillDirection.Horizontal,
		UIWidget.Pivot pivot = UIWidget.Pivot.Center, bool makePixelPerfect = true)
	{
		GameObject generatedGameObject = new GameObject(name);
		UISlider component = generatedGameObject.AddComponent<UISlider>();
		generatedGameObject.transform.parent = parent.transform;
		generatedGameObject.transform.localScale = sliderScale;
		generatedGameObject.transform.localPosition = sliderPos;
		component.fullSize = fullSize;
		generatedGameObject.layer = parent.layer;
		
		GameObject generatedForegroundFilled = createSprite<UIFilledSprite>(generatedGameObject,
			"Foreground", atlas, fgSprName, 
			fgScale, fgPos, pivot, makePixelPerfect);
		
		generatedForegroundFilled.GetComponent<UIFilledSprite>().fillDirection = dir;
		
		component.foreground = generatedForegroundFilled.transform;
		
		return generatedGameObject;
	}
#endregion	
}
