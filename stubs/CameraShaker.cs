// Small working replacement for the camera-shake asset, written from its one caller: a component on the
// camera whose ShakeOnce offsets the camera over the following frames and then returns it to rest.
using System;
using System.Collections;
using UnityEngine;

namespace EZCameraShake
{
	public class CameraShaker : MonoBehaviour
	{
		public static CameraShaker Instance;

		void Awake()
		{
			Instance = this;
		}

		public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
		{
			StartCoroutine(shake(magnitude, roughness, fadeInTime, fadeOutTime));
		}

		/// <summary>
		/// Moves the camera by an offset up to magnitude, turning faster with roughness, growing over the fade in and
		/// shrinking over the fade out. Each shake takes back its own last offset, so overlapping shakes add up.
		/// </summary>
		IEnumerator shake(float magnitude, float roughness, float fade_in, float fade_out)
		{
			var last = new Vector3();
			for (float t = 0; t < fade_in + fade_out; t += Time.deltaTime)
			{
				float strength = magnitude * (t < fade_in ? t / fade_in : 1 - (t - fade_in) / fade_out);
				var offset = new Vector3((float) Math.Sin(t * roughness * 10), (float) Math.Cos(t * roughness * 10), 0) * strength;
				transform.position = transform.position - last + offset;
				last = offset;
				yield return null;
			}
			transform.position = transform.position - last;
		}
	}
}
