// A plain stand-in for the Unity engine: the components, assets and attributes that the scripts use.
// Nothing is drawn or heard.
using System;

namespace UnityEngine
{
	// Orthographic: the view is centred on the camera, orthographicSize high on either side of it.
	public class Camera : Component
	{
		public float orthographicSize = 5;
		public int pixelWidth = 800, pixelHeight = 600;

		float halfWidth => orthographicSize * pixelWidth / pixelHeight;

		// Pixel (0, 0) is the view's bottom-left corner.
		public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + new Vector3(
			(position.x * 2 / pixelWidth - 1) * halfWidth, (position.y * 2 / pixelHeight - 1) * orthographicSize, position.z);

		internal bool Sees(Vector3 point) =>
			Math.Abs(point.x - transform.position.x) <= halfWidth && Math.Abs(point.y - transform.position.y) <= orthographicSize;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;

		public Vector2 position
		{
			get => transform.position;
			set => transform.position = new Vector3(value.x, value.y, transform.position.z);
		}
	}

	public class Collider2D : Component
	{
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;

		public bool isVisible { get; internal set; }
	}

	// Blank placeholders for the art and the sounds.
	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		// Nothing is heard; the clip is kept so that it can be seen.
		public AudioClip lastPlayedClip { get; private set; }

		public void PlayOneShot(AudioClip clip) => lastPlayedClip = clip;
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip)
		{
		}
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}

	public class SerializeField : Attribute
	{
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}
