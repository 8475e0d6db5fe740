// Stand-in for the vehicle physics plugin (EVP): the components hold what the scripts set on them; no physics.
using UnityEngine;

namespace EVP
{
	public class VehicleController : MonoBehaviour
	{
		public float steerInput;
		public float throttleInput;
		public float brakeInput;
		public float handbrakeInput;
		public Rigidbody m_rigidbody { get { return GetComponent<Rigidbody>(); } }
	}

	public class VehicleCameraController : MonoBehaviour
	{
		public enum Mode { Fixed, SmoothFollow }

		public class SmoothFollowSettings
		{
			public bool followVelocity = true;
		}

		public Transform target;
		public Mode mode = Mode.SmoothFollow;
		public SmoothFollowSettings smoothFollowSettings = new SmoothFollowSettings();
	}

	public class VehicleAudio : MonoBehaviour
	{
		public class Impacts
		{
			public float minSpeed;
			public float maxSpeed;
			public float minVolume;
			public float maxVolume;
			public float randomVolume;
		}

		public Impacts impacts = new Impacts();
	}
}
