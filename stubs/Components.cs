// A stand-in for Unity: physics by box raycasts only; renderers, sound and animation keep their
// state and draw, play or pose nothing.
using System;
using System.Linq;

namespace UnityEngine {
	public struct Ray {
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {
	}

	public struct LayerMask {
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	// Center and size are in world space.
	public class BoxCollider : Component {
		/// <summary>
		/// Unity keeps a BoxCollider's center and size in the object's local space, scaled by its
		/// transform.
		/// </summary>
		public Vector3 center, size;
	}

	public static class Physics {
		// True when the ray meets a BoxCollider on an active object whose layer is in the mask.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			// hitInfo stays empty here, whereas Unity's Raycast fills it with the hit point,
			// distance and collider.
			hitInfo = new RaycastHit();
			return GameObject.scene.Where(o => o.activeSelf && (layerMask & 1 << o.layer) != 0)
				.SelectMany(o => o.components.OfType<BoxCollider>()).Any(box => Meets(ray, box, maxDistance));
		}

		static bool Meets(Ray ray, BoxCollider box, float maxDistance) {
			float[] origin = Axes(ray.origin), direction = Axes(ray.direction);
			float[] min = Axes(box.center - box.size * 0.5f), max = Axes(box.center + box.size * 0.5f);
			float near = 0, far = maxDistance;
			for (int i = 0; i < 3; i++) {
				float t1 = (min[i] - origin[i]) / direction[i], t2 = (max[i] - origin[i]) / direction[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far;
		}

		static float[] Axes(Vector3 v) {
			return new[] { v.x, v.y, v.z };
		}
	}

	public class Material {
		public Color color;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	public enum AvatarIKGoal { LeftHand, RightHand }

	public class Animator : Component {
		Vector3[] positions = new Vector3[2];
		Quaternion[] rotations = new Quaternion[2];
		float[] positionWeights = new float[2];
		float[] rotationWeights = new float[2];
		public float lookAtWeight { get; private set; }
		public Vector3 lookAtPosition { get; private set; }

		public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { positions[(int)goal] = goalPosition; }
		public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { rotations[(int)goal] = goalRotation; }
		public void SetIKPositionWeight(AvatarIKGoal goal, float value) { positionWeights[(int)goal] = value; }
		public void SetIKRotationWeight(AvatarIKGoal goal, float value) { rotationWeights[(int)goal] = value; }
		public Vector3 GetIKPosition(AvatarIKGoal goal) { return positions[(int)goal]; }
		public Quaternion GetIKRotation(AvatarIKGoal goal) { return rotations[(int)goal]; }
		public float GetIKPositionWeight(AvatarIKGoal goal) { return positionWeights[(int)goal]; }
		public float GetIKRotationWeight(AvatarIKGoal goal) { return rotationWeights[(int)goal]; }
		public void SetLookAtWeight(float weight) { lookAtWeight = weight; }
		public void SetLookAtPosition(Vector3 lookAtPosition) { this.lookAtPosition = lookAtPosition; }
	}

	public class RequireComponent : Attribute {
		/// <summary>
		/// The type is ignored, so nothing is added; Unity adds the required component when this
		/// script is added.
		/// </summary>
		public RequireComponent(Type requiredComponent) {
		}
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
	}

	// LoadScene only renames the active scene: every object stays.
	public static class SceneManager {
		static Scene active;

		public static Scene GetActiveScene() {
			return active;
		}

		public static void LoadScene(string sceneName) {
			active.name = sceneName;
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Component {
		public float fillAmount = 1;
	}

	public class Text : Component {
		public string text;
	}
}
