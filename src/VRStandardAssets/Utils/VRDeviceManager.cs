using UnityEngine;

namespace VRStandardAssets.Utils
{
	public class VRDeviceManager : MonoBehaviour
	{
		// Deal with allowing one instance of this object only.
		// Other scripts can call VRDeviceManager.Instance to reference
		// the instance of this object.
		private static VRDeviceManager s_Instance;

		public static VRDeviceManager Instance
		{
			get
			{
				if (s_Instance == null)
				{
					// This fallback covers callers that run before Awake. With no VRDeviceManager
					// in the scene, s_Instance stays null and the next line throws.
					s_Instance = FindObjectOfType<VRDeviceManager>();
					DontDestroyOnLoad(s_Instance.gameObject);
				}

				return s_Instance;
			}
		}

		void Awake()
		{
			if (s_Instance == null)
			{
				s_Instance = this;
				DontDestroyOnLoad(this);
			}
			else if (this != s_Instance)
			{
				// Any later copy, such as one loaded with a new scene, removes itself and the
				// first instance is kept.
				Destroy(gameObject);
			}
		}


        [SerializeField] private float m_RenderScale = 1.4f;
    }
}
