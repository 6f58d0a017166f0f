/*
 * Integer codes for the kinds of resource: 2D texture, 3D model and text asset, numbered 0 to 2.
 */
using UnityEngine;

public class ResourceType {
	
	/**
	 * 贴图类型
	 **/
	public const int TEXTURE_2D = 0;
	
	/**
	 * 模型类型
	 * */
	public const int MODEL_3D = 1;

    /**
     * text asset
     * */
    public const int TEXT_ASSET = 2;
	
}
