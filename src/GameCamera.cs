using UnityEngine;
using DG.Tweening;

/// <summary>
/// The game camera: moved between rooms, fading through its "BlackSprite" child, and, unless
/// FreeCam, following the player so that the player stays inside the edge margins (fractions of
/// the view's width and height).
/// </summary>
public class GameCamera : MonoBehaviour {
	public static GameCamera instance;
	public bool FreeCam = true;
	public float edgePercentageTop = 0.25f;
	public float edgePercentageBottom = 0.25f;
	public float edgePercentageLeft = 0.25f;
	public float edgePercentageRight = 0.25f;
	Camera theCamera;
	SpriteRenderer fadeSprite;

	void Awake(){
		instance = this;
		theCamera = gameObject.GetComponent<Camera>();
		fadeSprite = transform.Find("BlackSprite").GetComponent<SpriteRenderer>();
	}

	/// <summary>
	/// Keeps the camera's own z.
	/// </summary>
	public void MoveCamera(Vector3 target, float moveTime, float delay){
		target.z = transform.position.z;
		DOTween.To(()=> transform.position, x=> transform.position = x, target, moveTime).SetDelay(delay);
	}

	/// <summary>
	/// Fades to black over fadeTime, then back to clear over fadeTime.
	/// </summary>
	public void ScreenFadeOutIn(float fadeTime){
		fadeSprite.DOFade(1f, fadeTime).SetEase(Ease.InOutSine);
		fadeSprite.DOFade(0f, fadeTime).SetDelay(fadeTime).SetEase(Ease.InOutSine);
	}

	void LateUpdate(){
		if(FreeCam){
			return;
		}
		Vector3 player = Player.instance.transform.position;
		Vector3 position = transform.position;
		float height = theCamera.orthographicSize * 2f;
		float width = height * Screen.width / Screen.height;
		float left = position.x - width * (0.5f - edgePercentageLeft);
		float right = position.x + width * (0.5f - edgePercentageRight);
		float bottom = position.y - height * (0.5f - edgePercentageBottom);
		float top = position.y + height * (0.5f - edgePercentageTop);
		position.x += player.x < left ? player.x - left : player.x > right ? player.x - right : 0f;
		position.y += player.y < bottom ? player.y - bottom : player.y > top ? player.y - top : 0f;
		transform.position = position;
	}
}
