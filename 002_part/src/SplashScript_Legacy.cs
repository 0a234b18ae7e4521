/*
 * Spawns the splash at every particle whose energy exceeds the emitter's maximum, zeroes that
 * particle's energy and destroys the copy after half a second.
 */
using System;
using UnityEngine;

[Serializable]
public class SplashScript_Legacy : MonoBehaviour
{
	public Transform splash;
	public virtual void LateUpdate()
	{
		ParticleEmitter particleEmitter = GetComponent<ParticleEmitter>();
		var i = 0;
        var particles = particleEmitter.particles;
		while (i < particleEmitter.particleCount)
		{
			if (particles[i].energy > particleEmitter.maxEnergy)
			{
				Transform splashCopy = (Transform)Instantiate(splash, particles[i].position, Quaternion.identity);
				particles[i].energy = 0f;
				Destroy(splashCopy.gameObject, 0.5f);
			}
			i++;
		}
		// Writing the array back applies the zeroed energies to the emitter.
		particleEmitter.particles = particles;
	}
}
