// Stand-in for the Unity engine: plain parts (camera, particles, audio, animation, rendering, physics, text, textures, keyboard, yield instructions)

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		// タグ "MainCamera" の付いたシーンのアクティブなカメラ
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.objects)
				{
					if (go.tag != "MainCamera" || !go.InScene || !go.activeInHierarchy) continue;
					Camera cam = go.GetComponent<Camera>();
					if ((object)cam != null && cam.enabled) return cam;
				}
				return null;
			}
		}

		// 単純な一次写像: 100 ピクセルで 1
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			// Camera position, size and projection are ignored; Unity's ScreenToWorldPoint uses
			// the camera's transform and projection.
			return new Vector3(position.x / 100f, position.y / 100f, position.z);
		}
	}

	public class ParticleSystem : Component
	{
		public int maxParticles = 1000;
		public bool loop = true;

		// 描く画面がないので出すだけ
		public void Play() { }
		public void Emit(int count) { }
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool mute;

		// 鳴らす装置がないので音は出さない
		public void Play() { }
		public void Stop() { }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class AudioListener : Behaviour
	{
	}

	public struct AnimatorStateInfo
	{
		readonly string state;

		internal AnimatorStateInfo(string state) { this.state = state; }

		public bool IsName(string name) { return state != null && state == name; }
	}

	// 再生した状態の名前を覚える
	public class Animator : Behaviour
	{
		public string state;

		public void Play(string stateName) { state = stateName; }
		public void PlayInFixedTime(string stateName, int layer, float fixedTime) { state = stateName; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }
		public void SetBool(string name, bool value) { }
	}

	public class Animation : Behaviour
	{
		/// <summary>
		/// Always gives true, while Unity gives false when the named clip can't be played.
		/// </summary>
		public bool Play(string animation) { return true; }
	}

	public class Material : Object
	{
		public Color color = Color.white;

	}

	public class SkinnedMeshRenderer : Component
	{
		public Material material;

		// 中心は自分の位置
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.one); } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
	}

	public class Texture2D : Object
	{
		public int width;
		public int height;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		// PNG なら IHDR から大きさを読む
		public bool LoadImage(byte[] data)
		{
			if (data != null && data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G'
				&& data[12] == 'I' && data[13] == 'H' && data[14] == 'D' && data[15] == 'R')
			{
				width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			}
			// Gives true even for data that is not a PNG, leaving the size as it was; Unity gives
			// false when the data can't be loaded.
			return true;
		}
	}

	// 例が打たれた行で text と done を入れる
	public class TouchScreenKeyboard
	{
		public string text;
		public bool done;

		// 最後に開いたキーボード
		public static TouchScreenKeyboard Current;

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default,
			bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string textPlaceholder = "")
		{
			Current = new TouchScreenKeyboard { text = text ?? "" };
			return Current;
		}
	}

	public class YieldInstruction
	{
	}

	// スケールされた時間で待つ
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// このフレームの LateUpdate の後まで待つ
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
