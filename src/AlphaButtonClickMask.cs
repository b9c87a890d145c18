using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Makes the Image take clicks only where its sprite is more than 10% opaque.
/// </summary>
public class AlphaButtonClickMask : MonoBehaviour, ICanvasRaycastFilter
{

	protected Image _image;

	/// <summary>
	/// Checks once that the texture is readable, because GetPixels32 throws on a texture without
	/// read access and the raycast test samples its pixels.
	/// </summary>
	public void Start ()
	{

		_image = GetComponent<Image> ();

		Texture2D tex = _image.sprite != null ? _image.sprite.texture : null;
		bool problem = false;
		if (tex != null) { // Have texture
			try {
				tex.GetPixels32 ();
			} catch (UnityEngine.UnityException exception) {
				Debug.LogError (exception.Message);
				problem = true;
			}
		} else {
			problem = true;
		}

		// Tell the user, if there is a problem with the texture
		if (problem) {
			Debug.LogError ("This script need an Image with a readbale Texture2D to work.");
		}
	}

	public bool IsRaycastLocationValid (Vector2 sp, Camera eventCamera)
	{
		// Without a sprite there is nothing to mask, so the whole rect takes clicks, as a plain Image does.
		if (_image.sprite == null)
			return true;

		Vector2 local;

		RectTransformUtility.ScreenPointToLocalPointInRectangle (_image.rectTransform, sp, eventCamera, out local);

		Vector2 normPos = _image.rectTransform.pivot;

		// The local point is relative to the pivot, and adding the pivot gives 0..1 across the
		// rect. For example, pivot 0.5 with local x -50 on a 200-wide rect gives 0.25.
		Vector2 pos = new Vector2 (normPos.x + (local.x / _image.rectTransform.rect.width), normPos.y + (local.y / _image.rectTransform.rect.height));
		// Maps into the sprite's pixel area within its texture. Dividing by the texture size below
		// turns that into UV.
		Vector2 uvPos = new Vector2 (_image.sprite.rect.x + (pos.x * _image.sprite.rect.width), _image.sprite.rect.y + (pos.y * _image.sprite.rect.height));

		uvPos.x /= _image.sprite.texture.width;
		uvPos.y /= _image.sprite.texture.height;
		return _image.sprite.texture.GetPixelBilinear (uvPos.x, uvPos.y).a > 0.1f;
	}

}
