using UnityEngine;
using System.Collections;
using System.IO;
using System;
using UnityEngine.UI;

public class VMaxNativeUtil : MonoBehaviour {
	public void downloadImg(VMaxNativeAdComponent context ,string url,Image spriteToReplace)
	{
		StartCoroutine(downloadImage(context,url,spriteToReplace));
	}


	/// <summary>
	/// An 8x8 texture is handled as a bad image. The url is cut at its first '=' and fetched again,
	/// so "a/b.png=s64" becomes "a/b.png". The cut url contains no '=', so this retries at most
	/// once. www.texture makes a new texture on each read, so it is read once; it, the unused
	/// texture of a failed download and the request are released at the end.
	/// </summary>
	IEnumerator downloadImage(VMaxNativeAdComponent context,string url,Image sprite)
	{
		Texture2D texture = new Texture2D(1,1);
		WWW www = new WWW(url);
		yield return www;
		Texture2D downloaded = www.error == null ? www.texture : null;
		if(www.error != null)
		{
			Debug.Log ("Error Code : 900");
			sprite = null;
			Destroy(texture);
			context.OnDownLoadComplete (null);
		}
		else if(downloaded.width == 8 && downloaded.height == 8)
		{
			Debug.Log ("Error Code : 901");
			Destroy(texture);
			if(url.Contains("="))
			{
				url = url.Split('=')[0];
				StartCoroutine(downloadImage(context,url,sprite));
			}
			else
			{
				context.OnDownLoadComplete (null);
			}
		}
		else
		{
			www.LoadImageIntoTexture(texture);
			sprite.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
			context.OnDownLoadComplete (sprite.sprite);
		}
		if (downloaded != null) Destroy(downloaded);
		www.Dispose();
	}

}
