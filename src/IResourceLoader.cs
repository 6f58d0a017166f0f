/*
 * Contracts for loading resources. A provider loads one ResourceItem and reports start, progress,
 * error and completion to a subscriber. Completion arrives through one of three onLoadEnd
 * overloads, chosen by whether the result is an AssetBundle, raw bytes or a Unity object. Decoders
 * and decryptors turn one byte array into another.
 */
using UnityEngine;

/// @brief 单个资源加载过程的订阅者
public interface IResourceLoadSubscriber
{
	void onLoadStart( ResourceItem item );
	void onLoadProgress( ResourceItem item, float progress );
	void onLoadError( ResourceItem item, string error );
	void onLoadEnd( ResourceItem item, AssetBundle bundle );
	void onLoadEnd( ResourceItem item, byte[] fileRawBytes );
	void onLoadEnd( ResourceItem item, UnityEngine.Object obj );
}

/// @brief 批量资源加载过程的订阅者
public interface IBatchResourceLoadSubscriber
{
	void batchStart();
	void batchError( string error );
	void batchComplete();
}

/// @brief 资源提供者
public interface IResourceProvider
{
	void load( ResourceItem item, IResourceLoadSubscriber subscriber );
}

/// @brief 资源解码
public interface IResourceDecoder
{
	byte[] decode( byte[] rawBytes, object param );
}

/// @brief 资源解密
public interface IResourceDecryptor
{
	byte[] decrypt( byte[] rawBytes );
}
