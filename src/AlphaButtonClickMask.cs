/*
 * Limits clicks on a UI Image to its opaque pixels by acting as a canvas raycast filter. Start
 * caches the Image and logs an error when its sprite texture is missing or unreadable.
 * IsRaycastLocationValid then maps each screen point into that texture and accepts it only where
 * alpha exceeds 0.1.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlphaButtonClickMask : MonoBehaviour, ICanvasRaycastFilter
{
	protected Image _image;

	public void Start ()
	{
		_image = GetComponent<Image>();
		
		Texture2D texture = _image.sprite.texture;
		bool readableError = false;
		
		if(texture != null)
		{
			try {
				// This is only a readability probe: the result is discarded, but an unreadable
				// texture throws here.
				texture.GetPixels32();
			} catch(UnityException unityException) {
				Debug.LogError(unityException.Message);
				readableError = true;
			}
		}else {
			readableError = true;
		}
		
		if(readableError == true) {
			Debug.LogError("This script need an Image with a readbale Texture2D to work.");
		}
	}
	
	public bool IsRaycastLocationValid (Vector2 sp, Camera eventCamera)
	{
		Vector2 localPositionInRect;
		RectTransformUtility.ScreenPointToLocalPointInRectangle (_image.rectTransform, sp, eventCamera, out localPositionInRect);
		
		// Adding the pivot maps the pivot-relative point to [0, 1] across the rect.
		Vector2 normalisedPixelPosition= new Vector2(_image.rectTransform.pivot.x+ localPositionInRect.x/_image.rectTransform.rect.width, _image.rectTransform.pivot.y+ localPositionInRect.y/_image.rectTransform.rect.height);
		
		// Offsets into the sprite's sub-rect so atlased sprites sample their own pixels; e.g.
		// pivot 0.5 and local x 0 land on the rect's horizontal centre.
		Vector2 texturePosition= new Vector2(_image.sprite.rect.x+ normalisedPixelPosition.x*_image.sprite.rect.width, _image.sprite.rect.y+ normalisedPixelPosition.y*_image.sprite.rect.height);

		texturePosition.x/= _image.sprite.texture.width;
		texturePosition.y/= _image.sprite.texture.height;

		return _image.sprite.texture.GetPixelBilinear(texturePosition.x, texturePosition.y).a > 0.1f;	
	}
}
